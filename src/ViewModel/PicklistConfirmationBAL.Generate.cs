/*
 * Posts a JSON action request to the configured API's Dms/apply endpoint and parses the JSON reply
 * into a SetPropertyPicklistConfirmation. The request body combines the caller's token, manager
 * key and guid with fixed entity, view and action identifiers. The Cookie header is built from the
 * session values of the last logged-in user.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using MelvoBex.Utils;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;
using Android.Widget;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> GenrateDataBasedOnSetProperty(string authenticationToken, string managerKey, string guid)
        {
            // If the status is not a success or any exception occurs, this freshly constructed
            // empty object is what gets returned, so callers never see an exception.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                var handler = new HttpClientHandler();
                // Cookie handling is turned off on the handler so that the hand-built Cookie
                // header added below is the one sent with the request.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic JsonObj = new System.Dynamic.ExpandoObject();
                    // If any argument is null, Trim throws, and the catch turns that into the
                    // empty result.
                    JsonObj.AuthenticationToken = authenticationToken.Trim();
                    JsonObj.ManagerKey = managerKey.Trim();
                    JsonObj.EntityType = "CustomEntity112";
                    JsonObj.EntityID = "";
                    JsonObj.EntityViewID = "1000060";
                    JsonObj.ActionId = "1000157";
                    JsonObj.ActionType = "StoreAction";
                    JsonObj.Guid = guid.Trim();
                    JsonObj.ParentGuid = "";
                    JsonObj.RelationName = "";

                    string httpContent = AppSetting.apiURL + "Dms/apply";

                    StringContent content = new StringContent(JsonConvert.SerializeObject(JsonObj));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB + "");

                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(httpContent, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseString = await response.Content.ReadAsStringAsync();
                        // This replaces the empty default only when the response was successful.
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(responseString);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return setPicklistObject;
        }
    }
}
