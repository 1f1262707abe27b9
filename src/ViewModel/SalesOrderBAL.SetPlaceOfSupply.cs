/*
 * Sets the "POS" property on a sales-order document through the DMS apply endpoint and returns the
 * server's parsed reply. The token and manager key go in the JSON body. The last logged-in user's
 * session values go in a hand-built Cookie header. Any exception or non-success status yields the
 * empty SetPropertyStockPointList created at the start rather than a thrown error.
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
        public async Task<SetPropertyStockPointList> SetValueforPlaceOfSupply(string authenticationToken, string managerKey, string propertyStringValue,string ParentGUid)
        {
            SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
            try
            {

                var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                // Turning off the handler's cookie container lets the manual Cookie header added
                // below carry the session.
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic obj = new System.Dynamic.ExpandoObject();
                    // A null token, key or GUID makes Trim throw, and the catch turns that into
                    // the empty result.
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "SaleOrderDocument";
                    obj.EntityID = "";
                    obj.EntityViewID = "1000034";
                    obj.ActionType = "SetProperty";
                    obj.PropertyName = "POS";
                    obj.PropertyStringValue = propertyStringValue;
                    // The supplied parent GUID identifies the document itself here, while
                    // ParentGuid stays empty.
                    obj.Guid = ParentGUid.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    var content = new StringContent(JsonConvert.SerializeObject(obj));
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var httpResponseMsg = await client.PostAsync(url, content);
                    // On a non-success status the body is never read.
                    if (httpResponseMsg.IsSuccessStatusCode)
                    {
                        var resp = await httpResponseMsg.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(resp);
                    }
                }
            }
            catch (Exception ex)
            { }
            return qtyObject;
        }
    }
}
