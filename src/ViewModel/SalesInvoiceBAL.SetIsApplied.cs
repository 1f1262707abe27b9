/*
 * Posts a SetProperty request that sets IsApplied under the SchemeDetails relation of the record
 * named by a parent guid, then returns the server's deserialized reply. The caller's token and
 * manager key travel in the JSON body, while the last logged-in user's session values go in a
 * Cookie header built by hand.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using System.Net.Http;
using Newtonsoft.Json;
using MelvoBex.Models;
using Android.Content;
using System.Net.Http.Headers;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {

        /// <summary>
        /// Sets the IsApplied property of a scheme detail on the server and returns the server's response.
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="propertyStringValue"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public async Task<MelvoBex.Models.SetPropertyStockPointList> SetPropertyIsApplied(string authenticationToken, string managerKey, bool propertyStringValue, string guid)
        {
            // This empty instance is returned when the call fails: a non-success status, or any
            // exception, such as a null argument reaching Trim or a body that cannot be
            // deserialized.
            MelvoBex.Models.SetPropertyStockPointList stockPointDataobject = new MelvoBex.Models.SetPropertyStockPointList();
            try
            {


                var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler hand = new HttpClientHandler();
                // Cookie handling is off so the hand-built Cookie header below is sent as written
                // rather than ignored in favour of the handler's cookie container.
                hand.UseCookies = false;
                using (var client = new HttpClient(hand))
                {

                    Uri uri = new Uri(AppSetting.apiURL + "dms/apply");
                    dynamic jobj = new System.Dynamic.ExpandoObject();
                    jobj.AuthenticationToken = authenticationToken.Trim();
                    jobj.ManagerKey = managerKey.Trim();
                    jobj.EntityType = "CustomEntity111";
                    jobj.EntityID = "";
                    jobj.EntityViewID = "1000038";
                    jobj.ActionType = "SetProperty";
                    jobj.PropertyName = "IsApplied";
                    // The bool is serialized as a JSON true or false, not as a string, despite the
                    // property name.
                    jobj.PropertyStringValue = propertyStringValue;
                    jobj.Guid = "";
                    // The caller's guid goes into ParentGuid, not Guid, and is trimmed like the
                    // other string inputs.
                    jobj.ParentGuid = guid.Trim();
                    jobj.RelationName = "SchemeDetails";
                    StringContent content = new StringContent(JsonConvert.SerializeObject(jobj));
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new
       MediaTypeHeaderValue("application/json");
                    // Only a success status leads to reading and deserializing the body; other
                    // statuses fall through to the final return.
                    HttpResponseMessage response = await client.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {


                        string responseString = await response.Content.ReadAsStringAsync();


                        stockPointDataobject = JsonConvert.DeserializeObject<MelvoBex.Models.SetPropertyStockPointList>(responseString);
                        return stockPointDataobject;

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
