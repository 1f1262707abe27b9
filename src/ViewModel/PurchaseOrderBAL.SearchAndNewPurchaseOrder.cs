/*
 * Both methods make an authenticated JSON POST to the server and turn the reply into a model. The
 * session cookies come from the last logged-in user. The first method searches purchase orders by
 * keyword and returns up to 50 rows. The second method requests a PurchaseOrderDocument entity
 * with ID 0 from the Create endpoint and stores the result in the class field newSaleOrderObject.
 * Neither method lets an exception escape: a failed call returns an empty object instead.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {

        /// <summary>
        /// Get the list of Purchase Order
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="searchKeyword"></param>
        /// <param name="companyID"></param>
        /// <returns>List of Purchase Order</returns>
        public async Task<SalesOrderList> GetPurchaseOrderListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // Starts as an empty list, so a non-success status or any exception returns this empty
            // list rather than null.
            SalesOrderList searchResult = new SalesOrderList();
            try
            {
                // If no user is logged in and this returns null, the cookie line below throws, and
                // the catch turns that into the empty result.
                UserInfo objLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Automatic cookie handling is off so that the Cookie header set by hand below is
                // the one actually sent.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false,
                };

                using (var client = new HttpClient(handler))
                {
                    // Null becomes empty, and each single quote is doubled so the keyword stays
                    // inside its quoted literal; for example, O'Neil becomes O''Neil.
                    string escapedKeyword = (searchKeyword ?? "").Replace("'", "''");
                    dynamic query = new ExpandoObject();
                    // A null token or manager key makes Trim throw, which also ends in the empty
                    // result.
                    query.AuthenticationToken = authenticationToken.Trim();
                    query.ManagerKey = managerKey.Trim();
                    query.FieldID = "";
                    query.ViewID = "1000009";
                    query.FilterCompanyID = companyID;
                    query.SelectString = "";
                    // The same escaped keyword is matched as a substring against DocName,
                    // BillingTypeName and Status, and any one match is enough.
                    query.FilterString = "DocName like '%" + escapedKeyword + "%' OR BillingTypeName like '%" + escapedKeyword + "%' OR Status like '%" + escapedKeyword + "%'";
                    query.SortString = "";
                    query.IsDistinct = "false";
                    query.PageNumber = "";
                    // PageNumber is left empty, so only the size limit of 50 rows is set here.
                    query.PageSize = "50";

                    string purchaseOrderList = AppSetting.apiURL + "dms/Query";
                    var jsonToPost = JsonConvert.SerializeObject(query);
                    var content = new StringContent(jsonToPost);
                    // The header joins three session values from the logged-in user; any null
                    // value becomes an empty string in the concatenation.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + objLoggedUser.SessionKey + ";AWSELB=" + objLoggedUser.AWSELB + "" ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(purchaseOrderList, content);
                    // On a failed status the body is ignored and the empty list is kept.
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        searchResult = JsonConvert.DeserializeObject<SalesOrderList>(jsonString);
                    }
                }

            }
            catch (Exception objException)
            {
            }
            return searchResult;
        }

        /// <summary>
        /// Get the information to add new Purchase Order
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <returns>information to add new Purchase Order</returns>
        public async Task<NewSaleOrder> GetInfoForNewPurchaseOrder(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo objLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // The shared field is reset before the request, so a failed call returns a fresh
                // empty object rather than the result of a previous call.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false,
                };

                using (var client = new HttpClient(handler))
                {
                    dynamic query = new ExpandoObject();
                    query.AuthenticationToken = authenticationToken.Trim();
                    query.ManagerKey = managerKey.Trim();
                    query.EntityType = "PurchaseOrderDocument";
                    query.EntityID = "0";
                    query.CompanyID = companyID;
                    query.EntityViewID = "1000011";

                    string newPurchaseOrderURL = AppSetting.apiURL + "Dms/Create";
                    var jsonToPost = JsonConvert.SerializeObject(query);
                    var content = new StringContent(jsonToPost);
                    // This is the same hand-built session cookie as in the search method, which
                    // keeps server-side authentication consistent between the two calls.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + objLoggedUser.SessionKey + ";AWSELB=" + objLoggedUser.AWSELB + "" ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(newPurchaseOrderURL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(jsonString);
                    }
                }
            }
            catch (Exception objException)
            {
            }
            // The method returns the class field itself, so the caller and this class share one
            // instance.
            return newSaleOrderObject;
        }
    }
}
