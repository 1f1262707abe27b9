/*
 * Sets the CustomerCode property of an entity identified by a GUID by posting a JSON SetProperty
 * action to the server's dms/apply endpoint. The supplied token and manager key go in the body,
 * and the last logged-in user's cookie values go in the header. The reply is deserialized into a
 * SetPropertyPicklistConfirmation, and any failure yields an empty one instead.
 */
namespace MelvoBex.ViewModel
{
    using MelvoBex.CommonMethods;
    using MelvoBex.Models;
    using MelvoBex.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Dynamic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetCustomerList(string authenticationToken, string managerKey, long propertyValue, string guid)
        {
            // This default is the result whenever the request fails, returns a non-success status
            // or throws.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo currentUser = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are disabled on the handler so that the Cookie header added below is
                // sent exactly as built, instead of coming from a cookie container.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    // Calling Trim on a null token, key or guid throws, and the catch turns that
                    // into the empty default result.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity112";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000060";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "CustomerCode";
                    payload.PropertyStringValue = propertyValue;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    // The endpoint is plain concatenation, so the configured base URL must end
                    // with a slash.
                    string apiURI = AppSetting.apiURL + "dms/apply";

                    var json = JsonConvert.SerializeObject(payload);
                    var httpContent = new StringContent(json);
                    // The header joins three values from the user fetched at the start; a null
                    // currentUser throws here and the default is returned.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + currentUser.CookiesAuthenticationToken + "; SessionKey=" + currentUser.SessionKey + ";AWSELB=" + currentUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(apiURI, httpContent);
                    // A non-success response body is never read, which leaves the default object
                    // as the result.
                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();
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
