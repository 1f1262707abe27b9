/*
 * Sets the BranchID property of a purchase order document, identified by guid, through one POST to
 * the dms/apply endpoint and returns the parsed reply. Session cookies come from the last
 * logged-in user.
 */
using System;
using System.Threading.Tasks;
using MelvoBex.Models;
using System.Net.Http;
using System.Net;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetStockPointValue(string authenticationToken, string managerKey, long propertyStringValue, string guid)
        {
            // This empty object is what the caller gets back if the call throws or the server
            // answers with a non-success status.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfoData = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are turned off on the handler, so the hand-built Cookie header below is
                // the one that gets sent.
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic request = new System.Dynamic.ExpandoObject();
                    // If any string argument is null, Trim throws, and the catch returns the empty
                    // result.
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "PurchaseOrderDocument";
                    request.EntityID = "";
                    request.EntityViewID = "1000011";
                    request.ActionType = "SetProperty";
                    request.PropertyName = "BranchID";
                    // The long is serialized as a JSON number even though the field is named as a
                    // string value.
                    request.PropertyStringValue = propertyStringValue;
                    request.Guid = guid.Trim();
                    request.ParentGuid = "";
                    request.RelationName = "";
                   
                    var url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(request);
                    var data = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfoData.CookiesAuthenticationToken
                                                                                            + "; SessionKey=" + userInfoData.SessionKey 
                                                                                            + ";AWSELB=" + userInfoData.AWSELB ?? "");
                    data.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var content = await client.PostAsync(url, data);
                    // A non-success status skips parsing and leaves the empty default in place.
                    if (content.IsSuccessStatusCode)
                    {
                        var result = await content.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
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
