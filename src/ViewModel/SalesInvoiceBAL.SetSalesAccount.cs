/*
 * Sends a request to the dms/apply endpoint that sets the AccountID property of a sale invoice
 * line under the parent identified by guid, and returns the parsed reply. The JSON body combines
 * the given token, manager key and value with fixed entity fields. The Cookie header is built from
 * the last logged-in user's stored session values.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using static MelvoBex.CommonMethods.AppSetting;


namespace MelvoBex.ViewModel
{
   public partial class SalesInvoiceBAL
    {
      
        public async Task<SetPropertyStockPointList> SetPropertyforSalesAccount(string authenticationToken, string managerKey, string propertyStringValue, String guid)
        {
            // Starts as an empty object, so a failed request, a non-success status or any
            // exception returns this object rather than null.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off so the Cookie header added by hand below is the
                // one that gets sent.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic json = new System.Dynamic.ExpandoObject();                                     
                    // A null token, manager key or guid makes Trim throw; the catch below then
                    // returns the empty object.
                    json.AuthenticationToken = authenticationToken.Trim();       
                    json.ManagerKey = managerKey.Trim();                                       
                    json.EntityType = "SaleInvoiceLine";
                    json.EntityID = "";
                    json.EntityViewID = "1000038";
                    json.ActionType = "SetProperty";
                    json.PropertyName = "AccountID";
                    json.PropertyStringValue = propertyStringValue;                 
                    json.Guid = "";
                    // Links the new invoice line to its parent invoice.
                    json.ParentGuid = guid.Trim();
                    json.RelationName = "SaleInvoiceLines";
                    

                    string url = AppSetting.apiURL+ "dms/apply";
                    var requestData = JsonConvert.SerializeObject(json);
                    var content = new StringContent(requestData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" +userInfo.AWSELB ??"");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    using (var postResponse = await client.PostAsync(url, content))
                    {
                       
                        if (postResponse.IsSuccessStatusCode)
                        {
                            
                            var message = await postResponse.Content.ReadAsStringAsync();
                            // The object is replaced only when the status code is a success.
                            stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(message);
                        }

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
