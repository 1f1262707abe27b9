/*
 * Fetches goods-receipt data by posting JSON requests to the server's dms endpoints. Each method
 * builds the request body from the passed token, manager key and company ID, and sends a Cookie
 * header built from the last logged-in user. GetGRNListBasedOnSearchKey queries a list view
 * filtered by a keyword. GetInfoForNewGRN asks for a blank purchase invoice document to start a
 * new GRN. On an error response or any exception, each returns an empty object instead of
 * throwing.
 */
using Android.Content;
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
        /// <summary>
        /// Returns at most 50 matches, requested through PageSize. Returns an empty SalesOrderList
        /// when the call fails.
        /// </summary>
        public async System.Threading.Tasks.Task<SalesOrderList> GetGRNListBasedOnSearchKey(String authenticationToken, String managerKey, string searchKeyword, long companyID)
        {
            SalesOrderList searchResult = new SalesOrderList();
            try
            {
                var userInfoObj = ANLoginManager.getInstance().GetLastLoggedUser();
                var httpClientHandler = new HttpClientHandler();
                // Turning off the handler's cookie handling makes the hand-built Cookie header
                // added below the one that gets sent.
                httpClientHandler.UseCookies = false;
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic dmsView = new ExpandoObject();

                    // Doubles single quotes so the keyword stays inside the quoted literals of the
                    // filter, so O'Brien becomes O''Brien. A null keyword becomes empty, giving
                    // LIKE '%%', which matches every non-null value.
                    string safeKeyword = (searchKeyword ?? "").Replace("'", "''");

                    dmsView.AuthenticationToken = authenticationToken.Trim();
                    dmsView.ManagerKey = managerKey.Trim();
                    dmsView.FieldID = "";
                    dmsView.ViewID = "1000064";
                    dmsView.FilterCompanyID = companyID;
                    dmsView.SelectString = "";
                    // The same keyword is matched as a substring against three columns, and a row
                    // qualifies if any one of them matches.
                    dmsView.FilterString = "DocName like '%" + safeKeyword + "%' OR SupplierInvoiceNo like '%" + safeKeyword + "%' OR BranchName like '%" + safeKeyword + "%'";
                    dmsView.SortString = "";
                    dmsView.IsDistinct = "false";
                    dmsView.PageNumber = "";
                    dmsView.PageSize = "50";

                    var queryString = AppSetting.apiURL + "dms/Query";

                    var responseJsonString = JsonConvert.SerializeObject(dmsView);
                    var httpContent = new StringContent(responseJsonString);
                    // A null user object, or a null token or manager key in the Trim calls above,
                    // throws here and lands in the catch, so the caller gets the empty result.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfoObj.CookiesAuthenticationToken + "; SessionKey=" + userInfoObj.SessionKey + "" + ";AWSELB=" + userInfoObj.AWSELB + "" ?? "");

                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");


                    using (var response = await client.PostAsync(queryString, httpContent))
                    {
                        // A non-success status skips parsing and keeps the empty list created at
                        // the start.
                        if (response.IsSuccessStatusCode)
                        {
                            var responseString = await response.Content.ReadAsStringAsync();
                            searchResult = JsonConvert.DeserializeObject<SalesOrderList>(responseString);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return searchResult;


        }

        public async Task<NewSaleOrder> GetInfoForNewGRN(string authenticationToken, String managerKey, long companyID)
        {
            try
            {
                // The shared newSaleOrderObject member is reset first, so a failed call returns a
                // fresh empty object rather than an earlier call's result.
                newSaleOrderObject = new NewSaleOrder();
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    var userInfoObj = ANLoginManager.getInstance().GetLastLoggedUser();

                    dynamic dmsView = new ExpandoObject();

                    dmsView.AuthenticationToken = authenticationToken.Trim();
                    dmsView.ManagerKey = managerKey.Trim();
                    // EntityID "0" together with the entity type requests a new, unsaved document
                    // rather than loading an existing one.
                    dmsView.EntityType = "PurchaseInvoiceDocument";
                    dmsView.EntityID = "0";
                    dmsView.CompanyID = companyID;
                    dmsView.EntityViewID = "1000068";

                    var queryString = AppSetting.apiURL + "Dms/Create";

                    var responseJsonString = JsonConvert.SerializeObject(dmsView);
                    var httpContent = new StringContent(responseJsonString);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfoObj.CookiesAuthenticationToken + "; SessionKey=" + userInfoObj.SessionKey + "" + ";AWSELB=" + userInfoObj.AWSELB + "" ?? "");

                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    using (var response = await client.PostAsync(queryString, httpContent))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseString = await response.Content.ReadAsStringAsync();
                            newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(responseString);
                        }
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
