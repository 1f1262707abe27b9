/*
 * Fetches sales-order data from a remote DMS web API for a view model: one method posts a paged
 * query for the sales list, and the other posts a create request for the data needed to start a
 * new sales order. Both follow the same path: read the last logged-in user, build a JSON body from
 * an ExpandoObject with the trimmed token and manager key plus AppSetting values, send the user's
 * session values in a hand-built Cookie header, and deserialize a successful response into a
 * public field that is then returned. Exceptions are caught and dropped, so callers get an empty
 * object, or the field's earlier value, instead of an error.
 */
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using Newtonsoft.Json;
using MelvoBex.Utils;


namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// Replaced with an empty SalesOrderList on each call before the request, so a failed
        /// request returns that empty list rather than the previous page.
        /// </summary>
        public SalesOrderList tableObject;
        public NewSaleOrder newSaleOrderObject;
        /// <summary>
        /// currentPageNo goes out as PageNumber with a fixed page size of 50, and the query uses
        /// empty select, filter and sort strings.
        /// </summary>
        public async Task<SalesOrderList> GetSalesOrderList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                tableObject = new SalesOrderList();

                //For Send Authentication Token
                var httpClientHandler = new HttpClientHandler();
                // Cookie handling is off so the handler's cookie container does not manage cookies
                // and the Cookie header set below is sent as written.
                httpClientHandler.UseCookies = false;

                using (var client = new HttpClient(httpClientHandler))
                {

                    // Json.NET serializes the ExpandoObject's properties as JSON keys with these
                    // exact names.
                    dynamic parent = new ExpandoObject();

                    //Add authentication token to Parent dynamic object
                    parent.AuthenticationToken = authenticationToken.Trim();
                    // A null token or key throws here, and the catch below turns that into a
                    // returned empty object.
                    parent.ManagerKey = managerKey.Trim();
                    parent.FieldID = "";
                    parent.ViewID = AppSetting.viewIDforSaleslist;
                    parent.FilterCompanyID = companyID;
                    parent.SelectString = "";
                    parent.FilterString = "";
                    parent.SortString = "";
                    parent.IsDistinct = "false";
                    parent.PageNumber = currentPageNo;
                    // IsDistinct and PageSize are sent as JSON strings, not as a boolean and a
                    // number.
                    parent.PageSize = "50";

                    String URI = AppSetting.apiURL + "dms/Query";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey  + ";AWSELB=" + userInfo.AWSELB ?? "");
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(parent));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(URI, content);
                    // On a non-success status the response body is not read and no status reaches
                    // the caller.
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        tableObject = JsonConvert.DeserializeObject<SalesOrderList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return tableObject;
        }
        /// <summary>
        /// Posts a create request to Dms/Create using entity settings from AppSetting, and returns
        /// the deserialized NewSaleOrder, or an empty one when the status is not a success or an
        /// exception follows the reset.
        /// </summary>
        public async Task<NewSaleOrder> GetInfoForNewSalesOrderList(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                newSaleOrderObject = new NewSaleOrder();

                //For Send Authentication Token
                var httpClientHandler = new HttpClientHandler();
                httpClientHandler.UseCookies = false;

                using (var client = new HttpClient(httpClientHandler))
                {

                    dynamic parent = new ExpandoObject();

                    //Add authentication token to Parent dynamic object
                    parent.AuthenticationToken = authenticationToken.Trim();
                    parent.ManagerKey = managerKey.Trim();
                    parent.EntityType = AppSetting.entityTypeforNewSales;
                    parent.EntityID = AppSetting.EntityIDforNewSales;
                    parent.CompanyID = companyID;
                    parent.EntityViewID = AppSetting.entityViewIDforNewSales;
                    String URI = AppSetting.apiURL + "Dms/Create";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(parent));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(URI, content);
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
            return newSaleOrderObject;
        }
    }
}
