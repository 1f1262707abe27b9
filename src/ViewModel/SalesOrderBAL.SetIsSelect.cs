/*
 * Sets the Select property of one row, identified by its row and parent GUIDs, to the given
 * boolean by posting a SetProperty action as JSON to the dms/apply endpoint, and returns the
 * parsed reply. Credentials travel twice: the token and manager key in the body, and the last
 * logged-in user's cookie values in a header.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using MelvoBex.Utils;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using Android.App;
using Android.Widget;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyIsSelect(string authenticationToken, string managerKey, bool propertyStringValue, string parentGUID, string rowGUID)
        {
            // Created before the try, so the caller gets this empty object when the status is
            // unsuccessful or any step throws.
            var stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                // Supplies the cookie values for the header below; a null user throws and ends in
                // the catch.
                UserInfo UserInfo_Model = ANLoginManager.getInstance().GetLastLoggedUser();
                // With the handler's own cookie handling off, the Cookie header added by hand
                // carries the session values.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {

                    // Trim throws on a null token, key or parent GUID, while rowGUID is sent as
                    // given.
                    var payload = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        EntityType= "CustomEntity111",
                        EntityID="",
                        EntityViewID= "1000034",
                        ActionType= "SetProperty",
                        PropertyName= "Select",
                        PropertyStringValue= propertyStringValue,
                        Guid= rowGUID,
                        ParentGuid= parentGUID.Trim(),
                        RelationName= "SchemeDetails",
                    };

                    string url = AppSetting.apiURL + "dms/apply";
                    var dataAsString = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
                    var content = new StringContent(dataAsString);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + UserInfo_Model.CookiesAuthenticationToken + "; SessionKey=" + UserInfo_Model.SessionKey + ";AWSELB=" + UserInfo_Model.AWSELB + "" ?? "" + "");

                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    
                    var response = await client.PostAsync(url, content);
                        if (response.IsSuccessStatusCode)
                        {
                            string json = await response.Content.ReadAsStringAsync();
                            // Replaces the empty default only when the server reports success.
                            stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(json);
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
