/*
 * Sends a "ConfirmAll" SetProperty action for one picklist record to the server's dms/apply
 * endpoint and returns the parsed reply. The JSON body is built from the caller's tokens and
 * GUIDs. The request is authenticated with cookie values taken from the last logged-in user. On a
 * non-success status or any exception, the caller gets a new, empty
 * SetPropertyPicklistConfirmation instead of an error.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using MelvoBex.Models;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<Models.SetPropertyPicklistConfirmation> SelectConfirmCall(String authenticationToken, String managerKey, String propertyStringValue, string ParentGUid, string listGuid)
        {
            // The default result, returned unchanged whenever the request fails or throws.
            Models.SetPropertyPicklistConfirmation qtyObject = new Models.SetPropertyPicklistConfirmation();
           
            try
            {
                MelvoBex.Models.UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // With handler cookies off, the Cookie header added below is sent exactly as
                // built.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic recordJson = new ExpandoObject();
                    // A null token, key or GUID makes Trim throw here, which the catch absorbs, so
                    // the empty result is returned.
                    recordJson.AuthenticationToken = authenticationToken.Trim();
                    recordJson.ManagerKey = managerKey.Trim();
                    recordJson.EntityType = "CustomEntity113";
                    recordJson.EntityID = "0";
                    recordJson.EntityViewID = "1000060";
                    recordJson.ActionType = "SetProperty";
                    recordJson.PropertyName = "ConfirmAll";
                    recordJson.PropertyStringValue = propertyStringValue;
                    recordJson.Guid = listGuid.Trim();
                    recordJson.ParentGuid = ParentGUid.Trim();
                    recordJson.RelationName = "CustomEntity113";
                    var URI = AppSetting.apiURL + "dms/apply";
                    var dataJSON = JsonConvert.SerializeObject(recordJson);
                    HttpContent content = new StringContent(dataJSON);
                    // A null AWSELB becomes an empty value, but a null user throws and is caught.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + (user.AWSELB ?? ""));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    //7. Post request
                    HttpResponseMessage response = await client.PostAsync(URI, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseValue = await response.Content.ReadAsStringAsync();
                        // The default result is replaced only when the status code is in the
                        // success range.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(responseValue);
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
