/*
 * Posts a single customer's DSR value to the server's dms/apply endpoint as a JSON action payload,
 * authenticated by session cookies taken from the last logged-in user. It returns the deserialized
 * server reply, or a freshly constructed empty result when the call fails or the server answers
 * with a non-success status.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// call to Save the DSR property value for a Customer
        /// </summary>
        
        public async Task<SetPropertyStockPointList> SetDSRValueforCustomer(string authenticationToken, string managerKey, long propertyStringValue, string guid)
        {
            // Created up front so every failure path still returns a non-null object.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo item = ANLoginManager.getInstance().GetLastLoggedUser();
                // Disabling the handler's cookie container lets the manually built Cookie header
                // below be sent as written.
                HttpClientHandler handler = new HttpClientHandler() { UseCookies = false };
                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    // Trim throws on a null argument; the catch then returns the empty result.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = AppSetting.setPropertyDSREntityType;
                    payload.EntityID = "";
                    payload.EntityViewID = AppSetting.setPropertyDSREntityViewID;
                    payload.ActionType = AppSetting.setPropertyDSRActionType;
                    payload.PropertyName = AppSetting.setPropertyDSRPropertyName;
                    // Serialized as a JSON number, not a string, because the parameter is a long.
                    payload.PropertyStringValue = propertyStringValue;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";
                    string url = AppSetting.apiURL + "dms/apply";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + (item.CookiesAuthenticationToken) + "; SessionKey=" + (item.SessionKey) + ";AWSELB=" + (item.AWSELB) ?? "");

                    HttpContent dataobject = new StringContent(JsonConvert.SerializeObject(payload));
                    dataobject.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    // A non-success status skips deserialization and leaves the empty result.
                    var response = await client.PostAsync(url, dataobject);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(content);
                    }
                }
            }
            catch (Exception e)
            {
            }
            // Any exception, including a missing logged-in user or a network error, ends here with
            // the default object.
            return stockPointDataobject;
        }
    }
}
