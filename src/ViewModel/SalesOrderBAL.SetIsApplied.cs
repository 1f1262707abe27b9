/*
 * Posts a request to the server's dms/apply endpoint that sets the IsApplied property on a custom
 * entity, passing the given guid as its parent, and returns the parsed reply. Session cookies come
 * from the last logged user held by the login manager. Any exception or non-success status leaves
 * an empty result object rather than an error.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// Sets the IsApplied property of a stock point to the given value
        /// </summary>
        public async Task<SetPropertyStockPointList> SetPropertyIsApplied(string authenticationToken, string managerKey, bool propertyStringValue, string guid)
        {
            // Starts as an empty instance, so callers get a non-null object even when the request
            // fails or throws.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo usrdata = ANLoginManager.getInstance().GetLastLoggedUser();

                // Parameter to be sent
                HttpClientHandler handler = new HttpClientHandler();
                // Turns off the handler's cookie container, so the Cookie header added by hand
                // below is sent as built.
                handler.UseCookies = false;

                using (var client = new HttpClient(handler))
                {
                    // Trim throws on a null token, key or guid, and the catch below absorbs that.
                    var setPropertyStockBody = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        EntityType = "CustomEntity111",
                        EntityID = "",
                        EntityViewID = "1000034",
                        ActionType = "SetProperty",
                        PropertyName = "IsApplied",
                        PropertyStringValue = propertyStringValue,
                        Guid = "",
                        ParentGuid = guid.Trim(),
                        RelationName = ""
                    };
                    string resturl = AppSetting.apiURL + "dms/apply";
                    var jsonPayload = JsonConvert.SerializeObject(setPropertyStockBody);
                    var request = new StringContent(jsonPayload);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + usrdata.CookiesAuthenticationToken + "; SessionKey=" + usrdata.SessionKey + ";AWSELB=" + usrdata.AWSELB + "");
                    // Set explicitly because StringContent built from a string alone defaults to
                    // text/plain.
                    request.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var result = await client.PostAsync(resturl, request);
                    // On a non-success status the body is not read and the empty default object is
                    // returned.
                    if (result.IsSuccessStatusCode)
                    {
                        string output = await result.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(output);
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
