/*
 * Posts purchase-order requests to a document-management web API: one fetches a purchase order's
 * details and the other applies a fixed action to one. Both build a JSON body from trimmed
 * credentials and fixed entity identifiers. Both send the last logged-in user's session values as
 * a hand-built Cookie header and deserialize the response only when the status is a success.
 * Exceptions are caught and discarded, so callers get an empty object rather than an error. The
 * fetch method keeps its result in the shared newSaleOrderObject field.
 */
using Android.Util;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using MelvoBex.CommonMethods;
using System.Dynamic;
using System.Net.Http.Headers;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<NewSaleOrder> GetInformationByPurchaseOrderID(string authenticationToken, string managerKey, long companyID, string poID)
        {
            try
            {
                // A null session user makes the cookie line throw; the catch then returns the
                // empty object set on the next line.
                var SessionData = ANLoginManager.getInstance().GetLastLoggedUser();
                // Resetting the shared field before the request makes a failed or non-success call
                // return an empty order rather than the previous one.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler handler;
                handler = new HttpClientHandler();
                // With handler cookies off, the Cookie header added below is the only cookie
                // source sent.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic body = new ExpandoObject();
                    // A null token or key makes Trim throw; the exception is swallowed and the
                    // empty order is returned.
                    body.AuthenticationToken = authenticationToken.Trim();
                    body.ManagerKey = managerKey.Trim();
                    body.EntityType = "PurchaseOrderDocument";
                    body.EntityID = poID;
                    body.CompanyID = companyID;
                    body.EntityViewID = "1000011";

                    var url = AppSetting.apiURL + "Dms/Update";

                    var json = JsonConvert.SerializeObject(body);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + SessionData.CookiesAuthenticationToken + "; SessionKey=" + SessionData.SessionKey + ";AWSELB=" + SessionData.AWSELB ?? "");
                    // Replaces the text/plain content type that StringContent sets by default, so
                    // the API reads the body as JSON.
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (var response = await client.PostAsync(url, content))
                    {                    
                        // On a non-success status the body is not read and the empty order stays
                        // as the result.
                        if (response.IsSuccessStatusCode)
                        {
                            string data = await response.Content.ReadAsStringAsync();
                            newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }           
            return newSaleOrderObject;
        }

        public async Task<SetPropertyStockPointList> SetPropertyApprove(string authenticationToken, string managerKey, string guid, string entityID)
        {
            // This fresh object is returned unchanged when the request fails, throws or gets a
            // non-success status.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();
            try
            {
                var SessionData = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler;
                handler = new HttpClientHandler();
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic body = new ExpandoObject();
                    body.AuthenticationToken = authenticationToken.Trim();
                    body.ManagerKey = managerKey.Trim();
                    body.EntityType = "PurchaseOrderDocument";
                    body.EntityID = entityID;
                    body.EntityViewID = "1000011";
                    // ActionId and ActionType select the operation that the apply endpoint
                    // performs on the given entity.
                    body.ActionId = "1000152";
                    body.ActionType = "PerformAction";
                    // Guid is trimmed like the credentials, so a null guid throws and the default
                    // object is returned.
                    body.Guid = guid.Trim();
                    body.ParentGuid = "";
                    body.RelationName = "";                    
                    var url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(body);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + SessionData.CookiesAuthenticationToken + "; SessionKey=" + SessionData.SessionKey + ";AWSELB=" + SessionData.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (var response = await client.PostAsync(url, content))
                    {                        
                        if (response.IsSuccessStatusCode)
                        {
                            string data = await response.Content.ReadAsStringAsync();
                            // Replaces the default object only after a success status.
                            picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(data);
                        }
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
