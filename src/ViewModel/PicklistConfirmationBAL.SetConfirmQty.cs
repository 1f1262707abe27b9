/*
 * Sends one SetProperty request to the dms/apply endpoint to write a ConfirmedQty value onto a
 * picklist line, and returns the parsed reply. Session values from the last logged-in user go out
 * in a Cookie header written by hand. A non-success status or any thrown exception returns the
 * empty object created at the start.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetValueforConfirmQTY(string authenticationToken,
            string managerKey, string propertyStringValue, string ParentGUid, string listGuid)
        {
            // Fallback result, so callers get a non-null object when the call fails or throws.
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are turned off on the handler so the Cookie header added below is sent
                // exactly as built.
                var handler = new HttpClientHandler
                {
                    UseCookies = false,
                };
                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic postModel = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null argument, and the catch then returns the fallback
                    // object.
                    postModel.AuthenticationToken = authenticationToken.Trim();
                    postModel.ManagerKey = managerKey.Trim();
                    postModel.EntityType = "CustomEntity113";
                    postModel.EntityID = "";
                    postModel.EntityViewID = "1000060";
                    postModel.ActionType = "SetProperty";
                    postModel.PropertyName = "ConfirmedQty";
                    postModel.PropertyStringValue = propertyStringValue;
                    postModel.Guid = listGuid.Trim();
                    postModel.ParentGuid = ParentGUid.Trim();
                    postModel.RelationName = "CustomEntity113";

                    string serviceURL = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(postModel);
                    var content = new StringContent(json);

                    // If the stored user is null, this line throws and the fallback object is
                    // returned.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    // Replaces the text/plain content type that StringContent sets by default.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(serviceURL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        // On success the parsed body replaces the fallback object.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return qtyObject;
        }
    }
}
