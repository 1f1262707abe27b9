/*
 * Asks the server, through a POST to the dms/apply endpoint, to set the POS property of the
 * purchase order document identified by the given guid, and returns the parsed reply. The request
 * body is built as a dynamic object and serialized to JSON. Session cookies come from the last
 * logged-in user. When the status is not a success, or any exception is thrown, callers get the
 * new empty SetPropertyStockPointList.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.OS;
using Android.Util;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
       
        public async Task<SetPropertyStockPointList> SetPlaceOfSupply(string authenticationToken, string managerKey, long propertyStringValue, string guid)
        {
           // Created up front so that the failure paths return this empty object instead of null.
           SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                var userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // With UseCookies off, the handler sends the Cookie header that is added by hand
                // further down.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    dynamic headerRequest = new System.Dynamic.ExpandoObject();
                    headerRequest.AuthenticationToken = authenticationToken.Trim();
                    headerRequest.ManagerKey = managerKey.Trim();
                    headerRequest.EntityType = "PurchaseOrderDocument";
                    headerRequest.EntityID = "";
                    headerRequest.EntityViewID = "1000011";
                    headerRequest.ActionType = "SetProperty";
                    headerRequest.PropertyName = "POS";
                    // This value is a long, so the JSON carries it as a number.
                    headerRequest.PropertyStringValue = propertyStringValue;
                    headerRequest.Guid = guid.Trim();
                    headerRequest.ParentGuid = "";
                    headerRequest.RelationName = "";

                    string query = AppSetting.apiURL + "dms/apply";
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(headerRequest);
                    // StringContent defaults to text/plain, so the content type is replaced below.
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(query, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var serializedData = await response.Content.ReadAsStringAsync();
                        
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(serializedData);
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
