/*
 * Sets one string property on a sale order document by posting a SetProperty action to the
 * server's dms/apply endpoint, then returns the parsed reply. The JSON body combines the caller's
 * arguments with fixed entity fields, and session cookies come from the last logged-in user. On a
 * non-success status or any exception, the default object created first is returned.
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
        public async Task<SetPropertyStockPointList> SetReferenceDOC(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                dynamic requestData = new System.Dynamic.ExpandoObject();
                // Token, key and guid are trimmed, so a null one throws here and the catch returns
                // the default object.
                requestData.AuthenticationToken = authenticationToken.Trim();
                requestData.ManagerKey = managerKey.Trim();
                requestData.EntityType = "SaleOrderDocument";
                requestData.EntityID = "";
                requestData.EntityViewID = "1000034";
                requestData.ActionType = "SetProperty";
                requestData.PropertyName = "FenbelixInvoiceNo";
                    // Unlike the other arguments, the property value is sent as given, without
                    // trimming.
                    requestData.PropertyStringValue = propertyStringValue;
                    requestData.Guid = guid.Trim();
                    requestData.ParentGuid = "";
                    requestData.RelationName = "";
              
               
                string apiURl = AppSetting.apiURL+"dms/apply";

                var jsonContentData = JsonConvert.SerializeObject(requestData);
                HttpContent contentNewPost = new StringContent(jsonContentData);
                var handler = new HttpClientHandler();
                // With cookie handling off, the handler sends the Cookie header built below
                // exactly as written.
                handler.UseCookies = false;
                using (HttpClient httpClient = new HttpClient(handler))
                {
                    // If GetLastLoggedUser returned null, this line throws and the catch returns
                    // the default object.
                    httpClient.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    contentNewPost.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await httpClient.PostAsync(apiURl, contentNewPost);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        // The parsed reply replaces the default object only on a success status.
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
