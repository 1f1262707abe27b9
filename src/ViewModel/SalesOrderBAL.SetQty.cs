/*
 * Posts a quantity value for one child item, identified by its own GUID and its parent's GUID, to
 * the server's "dms/apply" endpoint and returns the parsed reply. The JSON body combines the
 * caller's token, manager key and GUIDs with fixed entity, view, action, property and relation
 * settings from AppSetting. Session cookies come from the last logged-in user.
 */
using System;
using System.Net;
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
        public async Task<SetPropertyStockPointList> SetValueforQTY(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
        {
            // Starts as an empty object, so a failed request, an error status or a thrown
            // exception all yield this empty instance rather than null.
            SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // With automatic cookie handling off, the hand-built Cookie header added below is
                // the one sent with the request.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic obj = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null argument; the catch below turns that into the empty
                    // result.
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = AppSetting.QtyEntityType;
                    obj.EntityID = "";
                    obj.EntityViewID = AppSetting.QtyEntityViewID;
                    obj.ActionType = AppSetting.QtyActionType;
                    obj.PropertyName = AppSetting.QtyPropertyName;
                    obj.PropertyStringValue = propertyStringValue;
                    obj.Guid = Guid.Trim();
                    obj.ParentGuid = ParentGUid.Trim();
                    obj.RelationName = AppSetting.QtyRelationName;
                    string postURL = AppSetting.apiURL + "dms/apply";
                    var JSONString = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(JSONString);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(postURL, content);
                    // Any non-success status skips parsing and leaves the empty object.
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        // A response body of "null" makes this assignment null, replacing the
                        // empty default.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return qtyObject;
        }

    }
}
