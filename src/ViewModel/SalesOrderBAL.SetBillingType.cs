/*
 * Sends one SetProperty action that sets BillingType on a sale order document to the dms/apply
 * endpoint and returns the parsed reply. The request body is an ExpandoObject serialized to JSON.
 * Authentication travels both in that body and in a Cookie header built from the last logged
 * user's session values.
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
   
        #region SetbillingType
        public async Task<SetPropertyStockPointList> SetBillingType(string authenticationToken, string managerKey, long propertyStringValue, string guid)
        {
            // Created up front so callers get an empty, non-null object whenever the request
            // fails, returns a non-success status or throws.
            SetPropertyStockPointList StockPointDataobject = new SetPropertyStockPointList();
            try
            {

                UserInfo LoggedUserResult = ANLoginManager.getInstance().GetLastLoggedUser();
                // With UseCookies off, the handler applies no cookie container, so the hand-built
                // Cookie header added below carries the session.
                using (var httpClientHandler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic put = new System.Dynamic.ExpandoObject();
                    // A null token, key or guid makes Trim throw, and the catch below turns that
                    // into the empty result.
                    put.AuthenticationToken = authenticationToken.Trim();
                    put.ManagerKey = managerKey.Trim();
                    put.EntityType = "SaleOrderDocument";
                    put.EntityID = "";
                    put.EntityViewID = "1000034";
                    put.ActionType = "SetProperty";
                    put.PropertyName = "BillingType";
                    // The numeric value is serialized as a JSON number.
                    put.PropertyStringValue = propertyStringValue;
                    put.Guid = guid.Trim();
                    put.ParentGuid = "";
                    put.RelationName = "";

                    string post = CommonMethods.AppSetting.apiURL + "dms/apply";
                    var objPost = JsonConvert.SerializeObject(put);
                    StringContent Apply = new StringContent(objPost);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LoggedUserResult.CookiesAuthenticationToken +
                        "; SessionKey=" + LoggedUserResult.SessionKey + ";AWSELB=" + LoggedUserResult.AWSELB ?? "");
                    Apply.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (var response = await client.PostAsync(post, Apply))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string result = await response.Content.ReadAsStringAsync();
                            StockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return StockPointDataobject;
        }

        #endregion
    }
}
