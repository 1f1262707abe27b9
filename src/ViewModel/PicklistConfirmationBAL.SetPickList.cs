/*
 * Writes a picklist value onto one record, identified by a GUID, by posting a SetProperty action
 * as JSON to the dms/apply endpoint, and returns the parsed reply. Session cookies come from the
 * last logged-in user held by the login manager, so a login must have happened first. Any failure
 * yields a default, empty result object instead of an exception.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Android.Content;
using Android.Views;
using MelvoBex.Utils;
using Android.OS;
using Android.Preferences;
using MelvoBex.CommonMethods;
using Android.Support.V7.App;
using MelvoBex.Models;

using Android.Support.V4.App;
using Android.App;
using Java.Security;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {

        public async Task<SetPropertyPicklistConfirmation> SetPickList(string authenticationToken, string managerKey, string propertyValue, string guid)
        {
            // This fresh object is what the caller gets back when the request throws or the server
            // answers with a non-success status.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo currentUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Turning off the handler's cookie container lets the Cookie header set by hand
                // below be sent as written.
                HttpClientHandler httpClientHandler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic jsonArg = new System.Dynamic.ExpandoObject();
                    // Trim on a null argument throws, which the catch below turns into the empty
                    // default result; propertyValue alone is sent untrimmed.
                    jsonArg.AuthenticationToken = authenticationToken.Trim();
                    jsonArg.ManagerKey = managerKey.Trim();
                    jsonArg.EntityType = "CustomEntity112";
                    jsonArg.EntityID = "";
                    jsonArg.EntityViewID = "1000060";
                    jsonArg.ActionType = "SetProperty";
                    jsonArg.PropertyName = "Picklist";
                    jsonArg.PropertyStringValue = propertyValue;
                    jsonArg.Guid = guid.Trim();
                    jsonArg.ParentGuid = "";
                    jsonArg.RelationName = "";

                    string uri = AppSetting.apiURL + "dms/apply";
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(jsonArg);
                    var content = new StringContent(data);
                    // The Cookie header carries the stored user's authentication token, session
                    // key and AWSELB value in one string.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + currentUserInfo.CookiesAuthenticationToken + "; SessionKey=" + currentUserInfo.SessionKey + ";AWSELB=" + currentUserInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string ContactsList = await response.Content.ReadAsStringAsync();
                        // A successful body replaces the default object with the server's reply.
                        setPicklistObject = ((SetPropertyPicklistConfirmation)JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(ContactsList));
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
