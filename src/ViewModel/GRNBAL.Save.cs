/*
 * Posts a save action for a purchase invoice document to the dms/apply endpoint and returns the
 * parsed reply. The JSON body carries the caller's token, manager key, guid and entity ID, and the
 * session cookies come from the last logged-in user. On a non-success status or any exception, an
 * empty SetPropertyStockPointList is returned.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<SetPropertyStockPointList> DataSaveInNewGRN(string authenticationToken, string managerKey, string guid,string entityID)
        {
            // Starts empty so a failed or thrown request still returns an object.
            var saveObject = new SetPropertyStockPointList();

            try
            {
                // Cookies are turned off in the handler, so the Cookie header added by hand is
                // what gets sent.
                HttpClientHandler handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    // Needs an earlier login to supply the cookie values.
                    UserInfo objLastLogedInuser = ANLoginManager.getInstance().GetLastLoggedUser();

                    dynamic jsData = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null argument, which falls into the catch and returns the
                    // empty object.
                    jsData.AuthenticationToken = authenticationToken.Trim();
                    jsData.ManagerKey = managerKey.Trim();
                    jsData.EntityType = "PurchaseInvoiceDocument";
                    jsData.EntityID = entityID;
                    jsData.EntityViewID = "1000068";
                    jsData.ActionType = "Save";
                    jsData.Guid = guid.Trim();
                    jsData.ParentGuid = "";
                    jsData.RelationName = "";

                    string URI = AppSetting.apiURL + "dms/apply";


                    var SelectedObjectJson = JsonConvert.SerializeObject(jsData);
                    var SelectedObjectContent = new StringContent(SelectedObjectJson);


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objLastLogedInuser.CookiesAuthenticationToken + "; SessionKey="
                                  + objLastLogedInuser.SessionKey + ";" + "AWSELB=" + objLastLogedInuser.AWSELB ?? "");

                    SelectedObjectContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage APIresponse = await client.PostAsync(URI, SelectedObjectContent);
                    if (APIresponse.IsSuccessStatusCode)
                    {
                        string result = await APIresponse.Content.ReadAsStringAsync();

                        // Replaces the empty default only when the status is a success.
                        saveObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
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
