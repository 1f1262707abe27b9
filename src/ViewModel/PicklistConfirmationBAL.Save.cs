/*
 * Posts a Save action for one record Guid to the server's dms/apply endpoint and returns the
 * parsed JSON reply. Credentials travel twice: the trimmed tokens go in the JSON body, and the
 * last logged-in user's cookie values go in a hand-built Cookie header. A non-success status or
 * any exception leaves the caller with a freshly constructed, unfilled object.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using Android.Preferences;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        /// <summary>
        /// authenticationToken and managerKey must not be null, because Trim on null throws and the
        /// default object is returned.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetSaveCall(string authenticationToken, string managerKey, string parentGuid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();

            try
            {
                UserInfo userinfoObj = ANLoginManager.getInstance().GetLastLoggedUser();

                // Turning off the handler's cookie handling makes the Cookie header added below go
                // out exactly as written.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };

                using (HttpClient client = new HttpClient(handler))
                {
                    // ExpandoObject serializes to a JSON object whose keys are the property names
                    // assigned below.
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity112";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000060";
                    payload.ActionId = "1000157";
                    payload.ActionType = "Save";
                    // The caller's parentGuid goes in Guid, while the ParentGuid field is sent
                    // empty.
                    payload.Guid = parentGuid;
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(payload);
                    var httpContent = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoObj.CookiesAuthenticationToken + "; SessionKey=" + userinfoObj.SessionKey + ";AWSELB=" + userinfoObj.AWSELB + "");

                    // StringContent defaults to text/plain, so the JSON media type is set here.
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, httpContent);
                    if (response.IsSuccessStatusCode)
                    {

                        var Json = await response.Content.ReadAsStringAsync();

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(Json);
                    }
                }
            }
            catch (Exception e)
            {
            }



            return qtyObject;
        }

    }
}
