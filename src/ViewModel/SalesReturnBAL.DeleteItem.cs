/*
 * Asks the server's dms/apply endpoint to delete a SaleReturnRequisitionLine from its parent and
 * returns the server's parsed reply. The JSON body carries the caller's token and manager key, and
 * the Cookie header carries session values from the last logged-in user. A non-success status, or
 * any exception, returns an empty SetPropertyDispatch.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using System;
using MelvoBex.Utils;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {
        /// <summary>
        /// The token, manager key and guid are trimmed, but parentGUID is sent as given. A null
        /// token, key or guid throws inside the try and ends with the empty result.
        /// </summary>
        public async Task<SetPropertyDispatch> DeleteItemfromMaterialItemList(string authenticationToken, string managerKey, string guid, string parentGUID)
        {

            SetPropertyDispatch stockPointDataobject = new SetPropertyDispatch();

            try
            {
                var loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Handler cookies are turned off, so the Cookie header built by hand below is what
                // the request carries.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic message = new System.Dynamic.ExpandoObject();
                    message.AuthenticationToken = authenticationToken.Trim();
                    message.ManagerKey = managerKey.Trim();
                    message.EntityType = "SaleReturnRequisitionLine";
                    message.EntityID = "0";
                    message.ActionType = "DeleteDependent";

                    message.Guid = guid.Trim();
                    message.ParentGuid = parentGUID;
                    message.RelationName = "SaleRequisitionLines";

                    string serviceURL = AppSetting.apiURL + "dms/apply";

                    var output = JsonConvert.SerializeObject(message);
                    StringContent content = new StringContent(output);

                    // A null AWSELB becomes an empty string, so the cookie string keeps its name.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken +"; SessionKey=" + loggedUser.SessionKey +  ";AWSELB=" + (loggedUser.AWSELB ?? ""));

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(serviceURL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseResult = await response.Content.ReadAsStringAsync();
                        // The reply body is parsed only on a 2xx status; otherwise the default
                        // object from above is returned.
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(responseResult);

                    }
                }
            }
            catch (Exception ex)
            {

            }
            return stockPointDataobject;
        }
    }
}
