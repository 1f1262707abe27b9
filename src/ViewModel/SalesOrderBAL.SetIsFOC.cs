/*
 * Sends one "SetProperty" action for the IsFOC property to the server's dms/apply endpoint and
 * returns the parsed reply. The JSON body carries the caller's token, manager key, flag and parent
 * guid. The Cookie header comes from the last logged-in user's stored session values.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using Android.Net;
using MelvoBex.Utils;
using MelvoBex.Models;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyIsFOC(string authenticationToken, string managerKey, bool propertyStringValue, string guid)
        {
            // Returned as is when the call throws or the status is not a success, so callers get
            // an empty object rather than null.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                var handler = new HttpClientHandler();
                // With handler cookie handling off, the manually added Cookie header is the one
                // sent.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity111";
                    payload.EntityID = "";
                    payload.EntityViewID ="1000034";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "IsFOC";
                    // Assigned as a bool, so it serializes as JSON true or false despite the
                    // property's name.
                    payload.PropertyStringValue= propertyStringValue;
                    payload.Guid = "";
                    // The caller's guid goes into ParentGuid, while Guid itself is sent empty.
                    payload.ParentGuid= guid.Trim();
                    payload.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";
                    var jsonData = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(jsonData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB + "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var result = await client.PostAsync(url, content);
                    if (result.IsSuccessStatusCode)
                    {
                        var responseString = await result.Content.ReadAsStringAsync();
                        // A body that cannot be read as this type throws, and the empty object is
                        // returned.
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseString);
                    }
                }
            }
            catch(Exception ex)
            {
            }
            return stockPointDataobject;
        }
    }
}
