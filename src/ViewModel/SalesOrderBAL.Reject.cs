/*
 * Sends a reject action for one sale order document to the server's dms/apply endpoint and returns
 * the parsed reply. SetPropertyReject builds a JSON body from the caller's token, manager key,
 * guid and entity ID plus fixed entity and action values. It attaches the last logged user's
 * session cookies, posts the body, and deserializes the reply only on a success status.
 */
using Android.Content;
using Android.Util;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyReject(String authenticationToken, String managerKey, string guid, string entityID)
        {
            // Returned unchanged when the status is not a success or any step throws, so callers
            // get an empty object rather than null or an exception.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is off so that the Cookie header built below is what
                // the server receives.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic modelapply = new ExpandoObject();
                    modelapply.AuthenticationToken = authenticationToken.Trim();
                    modelapply.ManagerKey = managerKey.Trim();
                    modelapply.EntityType = "SaleOrderDocument";
                    modelapply.EntityID = entityID;
                    modelapply.EntityViewID = "1000034";
                    modelapply.ActionId = "1010529";
                    modelapply.ActionType = "PerformAction";
                    // A null token, key or guid makes Trim throw, and the catch then returns the
                    // empty default result.
                    modelapply.Guid = guid.Trim();
                    modelapply.ParentGuid = "";
                    modelapply.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(modelapply);
                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken
                                                    + "; SessionKey=" + loggedUser.SessionKey + 
                                                    ";AWSELB=" + loggedUser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                  
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);

                    }
                }
            }
            catch (Exception e)
            {

            }
            return picklistDataobject;
        }
    }
}
