/*
 * Sends a SetProperty request that writes a CancellationType string value onto a sale order
 * document through the dms/apply endpoint, and returns the parsed reply. The request body is a
 * dynamic object serialized to JSON. The session cookies come from the last logged-in user, not
 * from the HTTP handler.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetCancellationType(string authenticationToken,string managerKey,string guid,string entityID, string propertySrtingValue)
        {
            // Returned unchanged when the call throws or gets a non-success status, so callers get
            // an empty result rather than null in those cases.
            var picklistDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                var httpClientHandler = new HttpClientHandler();
                // Automatic cookie handling is off so that the hand-built Cookie header below is
                // what the server receives.
                httpClientHandler.UseCookies = false;
                using (var client = new HttpClient(httpClientHandler))
                {

                    dynamic serialdata = new System.Dynamic.ExpandoObject();
                    // Trim on a null token, manager key or guid throws, and the catch below then
                    // yields the default result.
                    serialdata.AuthenticationToken = authenticationToken.Trim();
                    serialdata.ManagerKey = managerKey.Trim();
                    serialdata.EntityType = "SaleOrderDocument";
                    serialdata.EntityID = entityID;
                    serialdata.EntityViewID = "1000034";
                    serialdata.ActionId = "59190";
                    serialdata.ActionType = "SetProperty";
                    serialdata.PropertyName = "CancellationType";
                    serialdata.PropertyStringValue = propertySrtingValue;
                    serialdata.Guid = guid.Trim();
                    serialdata.ParentGuid = "";
                    serialdata.RelationName = "";

                    string URL = AppSetting.apiURL + "dms/apply";

                    var serializedata = JsonConvert.SerializeObject(serialdata);
                    StringContent content = new StringContent(serializedata);
                    // The cookie values come from the user fetched above, so a login must have
                    // happened before this call.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey +  ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(URL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var body = await response.Content.ReadAsStringAsync();
                        // Only a success status reaches here, and the parsed body replaces the
                        // default object.
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(body);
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
