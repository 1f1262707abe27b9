/*
 * Sends sales-return requisition requests to the server's document API. One method posts a save
 * action for a document identified by a GUID; the other posts an entity and company ID to the
 * update endpoint and reads back a dispatch list. Both build a dynamic JSON payload, attach the
 * last logged-in user's session values as a hand-written Cookie header, and deserialize the body
 * only on a success status. Neither method throws: on any exception or non-success status, the
 * newly created result object is returned unchanged.
 */
using Android.Widget;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {
        /// <summary>
        /// The result starts as a default SetPropertyDispatch, so callers get that empty object
        /// back when the request fails or the status is not successful.
        /// </summary>
        public async Task<SetPropertyDispatch> DataSaveInNewSalesReturn(string authenticationToken, string managerKey, string guid)
        {
            SetPropertyDispatch saveObject = new SetPropertyDispatch();
            try
            {
                UserInfo loginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are turned off on the handler so that the Cookie header added by hand
                // below is the one sent, rather than values from the handler's cookie container.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null argument; the catch below absorbs that, and the
                    // default object is returned without any request being made.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "SaleReturnRequisitionDocument";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000044"; //For Save RSO Material
                    payload.ActionType = "Save";
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    // apiURL is joined with no separator, so it must end with a slash to form a
                    // valid path.
                    string apiurl = AppSetting.apiURL + "dms/apply";
                    var jsonObject = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(jsonObject);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginUser.CookiesAuthenticationToken + "; SessionKey=" + loginUser.SessionKey + ";AWSELB=" + loginUser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(apiurl, content);
                    // client instance will be disposed outside this scope, also deleted all headers added to the client before.

                    if (response.IsSuccessStatusCode)
                    {
                        String responseBody = await response.Content.ReadAsStringAsync();
                        // JSON fields absent from the response leave the matching
                        // SetPropertyDispatch properties at their defaults.
                        saveObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(responseBody);

                    }
                }
            }
            catch (Exception e)
            {
            }

            return saveObject;
        }
        /// <summary>
        /// The result is held in the newDispatchlist member rather than a local, so the instance
        /// keeps the last response after this method returns.
        /// </summary>
        public async Task<NewDispatchlist> GetInformationbyID(string authenticationToken, string managerKey, long companyID, string entityID)
        {
            try
            {
                UserInfo loginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Resetting the member before the request means a failed call returns an empty
                // list object, not the previous call's data.
                newDispatchlist = new NewDispatchlist();
                var handler = new HttpClientHandler { UseCookies = false };
               
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "SaleReturnRequisitionDocument";
                    payload.EntityID = entityID;
                    // CompanyID is serialized as a JSON number, while the IDs beside it are
                    // strings.
                    payload.CompanyID = companyID;
                    payload.EntityViewID = "1000044";//For Save RSO Material
                    string apiurl = AppSetting.apiURL + "Dms/Update";
                    var jsonObject = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(jsonObject);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginUser.CookiesAuthenticationToken + "; SessionKey=" + loginUser.SessionKey + ";AWSELB=" + loginUser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(apiurl, content);
                    // client instance will be disposed outside this scope, also deleted all headers added to the client before.

                    if (response.IsSuccessStatusCode)
                    {
                        String responseBody = await response.Content.ReadAsStringAsync();
                        // Deserialization replaces the reset object only when the status is
                        // successful; otherwise the empty one from the start is returned.
                        newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(responseBody);

                    }
                }
            }
            catch (Exception e)
            {

            }

            return newDispatchlist;
        }
    }
}
