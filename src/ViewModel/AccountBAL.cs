/*
 * Wraps an authentication web API by posting JSON bodies to paths under AppSetting.apiURL to log
 * in, load a profile, log off and change a password. Login reads three cookies from the login
 * response and stores them on the returned UserInfo. The other three calls rebuild a Cookie header
 * from the user returned by ANLoginManager's GetLastLoggedUser, so a login result must be recorded
 * there before they run. Each method catches all exceptions and returns a default or partly filled
 * object, so callers must inspect the returned fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System.Net.Http;
using MelvoBex.CommonMethods;
using System.Net;
using Android.OS;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
    public class AccountBAL
    {
        HttpClientHandler handler = new HttpClientHandler();
        /// <summary>
        /// Shared by login and logout, which both replace it, so overlapping calls on one instance
        /// see each other's results.
        /// </summary>
        public UserInfo userInfoObject;

        //login login
        public async Task<UserInfo> GetSuccessfullLoginDetails(string userName, string Password)
        {
            try
            {
                // Each value stays empty unless its cookie arrives, so a response without an
                // AWSELB cookie still yields a UserInfo whose AWSELB is "".
                String cookiesAuthenticationToken = string.Empty, sessionKey = string.Empty, aWSELB = string.Empty;
                userInfoObject = new UserInfo();

                CookieContainer cookiesContainer = new CookieContainer();
                // Attaching a container makes the handler collect the Set-Cookie headers of the
                // login response so they can be read back below.
                var handler = new HttpClientHandler() { CookieContainer = cookiesContainer };

                using (var client = new HttpClient(handler))
                {
                    //Build up your body
                    dynamic bodyContentJSON = new ExpandoObject();
                    bodyContentJSON.Username = userName.Trim();
                    bodyContentJSON.Password = Password.Trim();
                    // Sent as the JSON string "True", not a boolean, because a string is assigned.
                    bodyContentJSON.ForceLogin = "True";
                    var url = AppSetting.apiURL + "Authenticate/Login";
                    var stringContent = new StringContent(JsonConvert.SerializeObject(bodyContentJSON));

                    stringContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    // A non-success status does not throw; control falls through and the empty
                    // UserInfo created above is returned.
                    var response = await client.PostAsync(url, stringContent);

                    Uri uri = new Uri(url);
                    // Only cookies whose domain and path match the login URI are returned.
                    IEnumerable<Cookie> cookies = cookiesContainer.GetCookies(uri).Cast<Cookie>();
                    // If a name occurs more than once, the last value read wins.
                    foreach (Cookie cookie in cookies)
                    {
                        if (cookie.Name == "AuthenticationToken")
                        {
                            cookiesAuthenticationToken = cookie.Value;
                        }
                        if (cookie.Name == "SessionKey")
                        {
                            sessionKey = cookie.Value;
                        }
                        if (cookie.Name == "AWSELB")
                        {
                            aWSELB = cookie.Value;
                        }
                    }
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();                        
                        // Deserializing replaces the object, so the cookie values must be assigned
                        // after this line or they would be lost.
                        userInfoObject = JsonConvert.DeserializeObject<UserInfo>(result);
                        userInfoObject.CookiesAuthenticationToken = cookiesAuthenticationToken;
                        userInfoObject.SessionKey = sessionKey;
                        userInfoObject.AWSELB = aWSELB;
                    }
                }                
            }
            catch (Exception ex)
            {
            }
            // After an exception this is the empty object from the start, unless the failure came
            // after deserialization.
            return userInfoObject;
        }


        //profile links
        public async Task<ProfileDetails> GetProfileLinks(string authkey,string managerKey)
        {
            // This call sits outside the try, so an exception here reaches the caller, unlike
            // failures later in the method.
            UserInfo loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
            ProfileDetails profileDetails = new ProfileDetails();
            try
            {
                // With cookies off, the handler sends the hand-built Cookie header below as
                // written instead of managing cookies itself.
                HttpClientHandler handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authkey.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    // Key names, spelled exactly as written, become the JSON property names, and
                    // each flag is sent as a string.
                    payload.EntityType = "Profile";
                    payload.IncludeAttributes = "True";
                    payload.IncludeActions = "True";
                    payload.IncludeRelations = "True";
                    payload.IncludeViews = "True";
                    payload.IncludeViewRlations = "True";

                    //Load Profile
                    string apiUrl =  AppSetting.apiURL + "Dms/LoadProfile";                    

                    //Cookie Addition

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken + "; SessionKey=" + loggedUser.SessionKey + ";AWSELB=" + loggedUser.AWSELB ?? "" + "");


                    var GetProfileLinksCall = new StringContent(JsonConvert.SerializeObject(payload));
                    GetProfileLinksCall.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var GetProfileLinksTask = await client.PostAsync(apiUrl, GetProfileLinksCall);

                    // On any other status the empty ProfileDetails created above is returned.
                    if (GetProfileLinksTask.IsSuccessStatusCode)
                    {
                        var responseBody = await GetProfileLinksTask.Content.ReadAsStringAsync();
                        profileDetails = JsonConvert.DeserializeObject<ProfileDetails>(responseBody);
                    }
                }
            }
            catch(Exception ex)
            {
            }
            return profileDetails;
        }

        public async Task<UserInfo> GetSuccessfullLogout(string authenticationToken, string managerKey)
        {
            try
            {
                // Resetting the shared field first means a failed logout returns an empty UserInfo
                // and discards the login result held there.
                userInfoObject = new UserInfo();

                
                HttpClientHandler handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    // Read inside the try here, so a missing user ends in the catch and the empty
                    // object is returned.
                    UserInfo loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                    dynamic bodyContentJSON = new ExpandoObject();
                    bodyContentJSON.AuthenticationToken = authenticationToken.Trim();
                    bodyContentJSON.ManagerKey = managerKey.Trim();
                    // These three fields are always sent as empty strings.
                    bodyContentJSON.RequestKey = "";
                    bodyContentJSON.ClientType = "";
                    bodyContentJSON.UserAgent = "";

                    var url = AppSetting.apiURL + "Authenticate/Logoff";

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken + "; SessionKey=" + loggedUser.SessionKey + ";AWSELB=" + loggedUser.AWSELB ?? "" + "");

                    var stringContent = new StringContent(JsonConvert.SerializeObject(bodyContentJSON));

                    stringContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, stringContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        // The body is read as UserDetails and only IsRequestSuccessful is copied,
                        // so all other fields of the returned UserInfo stay at their defaults.
                        UserDetails userInfo = JsonConvert.DeserializeObject<UserDetails>(result);
                        userInfoObject.IsRequestSuccessful = userInfo.IsRequestSuccessful;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return userInfoObject;
        }


        //changePassword
        public async Task<UserInfo> ChangePasswordCall(string authName,string userName, string oldPws, string newPws)
        {
            // A local object is used, so a password change leaves the shared userInfoObject field
            // untouched.
            UserInfo userInfoChangeObject = new UserInfo();
            try
            {
                UserInfo loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are off for the same reason as in GetProfileLinks: the session cookies
                // are sent in a manual header.
                HttpClientHandler handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    //Build up your body
                    dynamic bodyContentJSON = new ExpandoObject();
                    bodyContentJSON.AuthenticationToken = authName.Trim();
                    bodyContentJSON.Username = userName.Trim();
                    bodyContentJSON.Password = oldPws.Trim();
                    bodyContentJSON.NewPassword = newPws.Trim();
                    // Sent as a string, as in login.
                    bodyContentJSON.ForceLogin = "True";
                    var url = AppSetting.apiURL + "Authenticate/ChangePassword";

                    //Cookie Addition
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken + "; SessionKey=" + loggedUser.SessionKey + ";AWSELB=" + loggedUser.AWSELB ?? "" + "");

                    var stringContent = new StringContent(JsonConvert.SerializeObject(bodyContentJSON));

                    stringContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    // The old and new passwords are trimmed before sending, so leading or trailing
                    // spaces are never part of either.
                    var response = await client.PostAsync(url, stringContent);

                
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        // The whole server reply becomes the result; no cookie values are copied
                        // onto it, so it carries no session cookies.
                        userInfoChangeObject = JsonConvert.DeserializeObject<UserInfo>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Empty UserInfo on failure status or exception, otherwise the deserialized reply.
            return userInfoChangeObject;
        }
    }
}
