/*
 * Sends two JSON POST requests for a purchase invoice document to the configured API, using the
 * cookie values of the last logged-in user. SetAccountNovalue sends a SetProperty action to
 * dms/apply to set AccountID on the document picked by guid. GetInformationByListItemID posts
 * company and entity IDs to Dms/Update and reads the reply as a NewSaleOrder. Each call builds its
 * own HttpClient and, on a non-success status or any exception, returns the object it started with
 * instead of throwing.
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
    public partial class GRNBAL
    {
        public async Task<SetPropertyStockPointList> SetAccountNovalue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Returned as a new empty object when the request fails, so callers get a non-null
            // result.
            SetPropertyStockPointList   stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                // With UseCookies off, the handler does not manage cookies, so the Cookie header
                // added by hand below is what gets sent.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient(handler))
                {
                    
                    // Cookie values come from the stored user session, separate from the
                    // authenticationToken argument placed in the JSON body.
                    UserInfo _userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic jSonObj = new ExpandoObject();
                    // Trim throws on a null argument; the catch below absorbs that and the empty
                    // result is returned.
                    jSonObj.AuthenticationToken = authenticationToken.Trim();
                    jSonObj.ManagerKey = managerKey.Trim();
                    jSonObj.EntityType = "PurchaseInvoiceDocument";
                    // Left empty here; the document is identified by Guid instead.
                    jSonObj.EntityID = "";
                    jSonObj.EntityViewID = "1000068";
                    jSonObj.ActionType = "SetProperty";
                    jSonObj.PropertyName = "AccountID";
                    // The account value is sent untrimmed, unlike the other string arguments.
                    jSonObj.PropertyStringValue = propertyStringValue;
                    jSonObj.Guid = guid.Trim();
                    jSonObj.ParentGuid = "";
                    jSonObj.RelationName = "";
                    string url = AppSetting.apiURL + "dms/apply";
                    var myContent = JsonConvert.SerializeObject(jSonObj);
                    var httpContent = new StringContent(myContent);
                        client.DefaultRequestHeaders.Add("Cookie", $"AuthenticationToken={_userInfo.CookiesAuthenticationToken}; SessionKey={_userInfo.SessionKey};AWSELB={_userInfo.AWSELB}" ?? "");

                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);
                    // Only a success response body is parsed; a deserialization error is also
                    // caught and leaves the empty object in place.
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                    }
                }
            }catch(Exception ex)
            {
            }
            return stockPointDataobject;
        }
        public async Task<NewSaleOrder> GetInformationByListItemID(string authenticationToken, string managerKey,long companyID, long entityID)
        {
            try
            {
                // Reset before the request so a failed call returns an empty NewSaleOrder rather
                // than the result of an earlier call on this instance.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient(handler))
                {


                    UserInfo _userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic jSonObj = new ExpandoObject();
                    jSonObj.AuthenticationToken = authenticationToken.Trim();
                    jSonObj.ManagerKey = managerKey.Trim();
                    jSonObj.EntityType = "PurchaseInvoiceDocument";
                    // EntityID and CompanyID serialize as JSON numbers, while EntityViewID stays a
                    // JSON string.
                    jSonObj.EntityID = entityID;
                    jSonObj.CompanyID = companyID;
                    jSonObj.EntityViewID = "1000068";
                    string url = AppSetting.apiURL + "Dms/Update";
                    var myContent = JsonConvert.SerializeObject(jSonObj);
                    var httpContent = new StringContent(myContent);
                    client.DefaultRequestHeaders.Add("Cookie", $"AuthenticationToken={_userInfo.CookiesAuthenticationToken}; SessionKey={_userInfo.SessionKey};AWSELB={_userInfo.AWSELB}" ?? "");

                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the field itself, so the same object stays on the instance after the call.
            return newSaleOrderObject;
        }
    }
}
