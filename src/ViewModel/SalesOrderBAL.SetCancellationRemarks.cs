/*
 * Sends a SetProperty action to the server's dms/apply endpoint to write the CancellationRemarks
 * property of a sale order document, authenticating with the last logged-in user's session
 * cookies. The JSON reply is deserialized into a SetPropertyStockPointList. On a non-success
 * status or any exception, the caller gets an empty default instance instead of an error.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetCancellationRemarks(string authenticationToken, string managerKey, string guid, string entityID, string propertySrtingValue)
        {
            // Created up front so the method still returns an object when the request fails, the
            // status is not successful, or an exception is swallowed below.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();

            try
            {
                // The cookie values come from this stored session. If no user is stored,
                // dereferencing it later throws and the method returns the default object.
                UserInfo loginData = ANLoginManager.getInstance().GetLastLoggedUser();
               
                // Cookies are disabled on the handler so the Cookie header added by hand below is
                // sent as written.
                HttpClientHandler handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();

                    // Token, key and guid are trimmed, so a null argument throws here and ends in
                    // the empty result. The property value is sent unchanged.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "SaleOrderDocument";
                    payload.EntityID = entityID;
                    payload.EntityViewID = "1000034";
                    payload.ActionId = "59191";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "CancellationRemarks";
                    payload.PropertyStringValue = propertySrtingValue;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";

                    // serialize
                    var jsonToSend = JsonConvert.SerializeObject(payload);

                    // create content containing js (json) data
                    HttpContent stringContent = new StringContent(jsonToSend);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginData.CookiesAuthenticationToken + "; SessionKey=" + loginData.SessionKey + ";AWSELB=" + loginData.AWSELB??"");

                    stringContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    // make a POST request to our API
                    var result = await client.PostAsync(url, stringContent);

                    // was the answer successful?
                    if (result.IsSuccessStatusCode)
                    {

                        // do whatever you want with the result
                        var resultStringJson = await result.Content.ReadAsStringAsync();
                        // Replaces the default object only after a successful status.
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(resultStringJson);

                    }
                }

            }
            catch (Exception ex)
            {
            }

            return picklistDataobject;
        }
    }
}
