/*
 * Posts a stock point value for one record to the server's "dms/apply" endpoint as JSON,
 * authenticating through body fields and the last logged-in user's cookies, and returns the parsed
 * reply. Any failure yields an empty SetPropertyStockPointList rather than an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetStockPointValueforDSR(String authenticationToken, String managerKey, long propertyStringValue, string guid)
        {
            // Created before the request so that a failed status or a caught exception returns
            // this empty instance, not null.
            var stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo mUsrInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // With UseCookies off, the handler keeps no cookie store, so the Cookie header
                // built below is what reaches the server.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic postData = new System.Dynamic.ExpandoObject();
                    // A null token, manager key or guid makes Trim throw, and the catch then
                    // returns the empty result.
                    postData.AuthenticationToken = authenticationToken.Trim();
                    postData.ManagerKey = managerKey.Trim();
                    postData.EntityType = AppSetting.setPropertyStockPointEntityType;
                    postData.EntityID = "";
                    postData.EntityViewID = AppSetting.setPropertyStockPointEntityViewID;
                    postData.ActionType = AppSetting.setPropertyStockPointActionType;
                    postData.PropertyName = AppSetting.setPropertyStockPointPropertyName;
                    // Serialized as a JSON number despite the property name, because the parameter
                    // is a long.
                    postData.PropertyStringValue = propertyStringValue;
                    postData.Guid = guid.Trim();
                    postData.ParentGuid = "";
                    postData.RelationName = "";

                    var PostURL = AppSetting.apiURL + "dms/apply";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + mUsrInfo.CookiesAuthenticationToken + "; SessionKey=" + mUsrInfo.SessionKey + ";AWSELB=" + mUsrInfo.AWSELB ?? "");
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(postData));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(PostURL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // Reached only on a 2xx status.
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(json);
                    }
                }
            }
            catch (Exception e)
            {
            }
            return stockPointDataobject;
        }

    }
}
