/*
 * Both methods post a JSON command to the same "dms/apply" endpoint and turn the reply into a
 * SetPropertyStockPointList. One sends a "DeleteDependent" action that removes a PurchaseOrderLine
 * from its parent's PurchaseOrderLines relation. The other sends a "Save" action for a whole
 * PurchaseOrderDocument. Each reads the last logged-in user from ANLoginManager to build a Cookie
 * header, while the token and manager key travel in the body; each builds and disposes its own
 * HttpClient, so the two share no state.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {

        /// <summary>
        /// Sends a delete of the child line with the given guid under parentGUID and returns the
        /// deserialized reply. A null token, key or guid throws in Trim, is caught, and the default
        /// object is returned.
        /// </summary>
        public async Task<SetPropertyStockPointList> DeleteItemfromMaterialItemList(string authenticationToken,
            string managerKey, string guid, string parentGUID)
        {

            // Default result, returned unchanged when an exception is caught or the status is not
            // successful.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();

            try
            {


                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                // Turning off the handler's cookie handling lets the hand-built Cookie header
                // below be sent as written.
                HttpClientHandler httpClientHandler = new HttpClientHandler { UseCookies = false };
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    dynamic inputdata = new System.Dynamic.ExpandoObject();

                    inputdata.AuthenticationToken = authenticationToken.Trim();
                    inputdata.ManagerKey = managerKey.Trim();
                    inputdata.EntityType = "PurchaseOrderLine";
                    // EntityID stays "0" because the line is identified by Guid, ParentGuid and
                    // RelationName instead.
                    inputdata.EntityID = "0";

                    inputdata.ActionType = "DeleteDependent";
                    inputdata.Guid = guid.Trim();
                    inputdata.ParentGuid = parentGUID;
                    inputdata.RelationName = "PurchaseOrderLines";

                    var apiurl = AppSetting.apiURL + "dms/apply";


                    var json = JsonConvert.SerializeObject(inputdata);
                    var httpContent = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";" + "AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(apiurl, httpContent);

                    // On a non-success status the body is never read, so the caller receives the
                    // default object.
                    if (response.IsSuccessStatusCode)
                    {
                        var contents = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(contents);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return stockPointDataobject;


        }

        /// <summary>
        /// Saves a whole PurchaseOrderDocument identified by entityID and guid.
        /// </summary>
        public async Task<SetPropertyStockPointList> DataSaveInNewPurchaseOrder(string authenticationToken,
            string managerKey, string guid, string entityID)
        {

            // Stays the returned value unless a successful response is deserialized into it.
            SetPropertyStockPointList saveObject = new SetPropertyStockPointList();

            try
            {


                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler httpClientHandler = new HttpClientHandler { UseCookies = false };
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    dynamic inputdata = new System.Dynamic.ExpandoObject();

                    inputdata.AuthenticationToken = authenticationToken.Trim();
                    inputdata.ManagerKey = managerKey.Trim();
                    inputdata.EntityType = "PurchaseOrderDocument";
                    // Unlike the delete call, the document is addressed by entityID as well as
                    // guid; ParentGuid and RelationName are left empty because no parent relation
                    // is involved.
                    inputdata.EntityID = entityID;

                    inputdata.EntityViewID = "1000011";


                    inputdata.ActionType = "Save";
                    inputdata.Guid = guid.Trim();
                    inputdata.ParentGuid = "";
                    inputdata.RelationName = "";

                    var apiurl = AppSetting.apiURL + "dms/apply";


                    var json = JsonConvert.SerializeObject(inputdata);
                    var httpContent = new StringContent(json);

                    // Session values come from the last logged-in user, while the body carries the
                    // token passed in by the caller.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";" + "AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(apiurl, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var contents = await response.Content.ReadAsStringAsync();
                        saveObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(contents);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return saveObject;


        }
    }

}
