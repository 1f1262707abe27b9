/*
 * Fetches sales invoice data from the server's document endpoints: one method searches existing
 * invoices by keyword, the other requests the data needed to start a new one. Both read the last
 * logged-in user's session values, build an ExpandoObject payload, post it as JSON and deserialize
 * the body only when the status is a success. Any exception is caught and ignored, so callers get
 * an empty or earlier result instead of an error.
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
    public partial class SalesInvoiceBAL
    {

        public async Task<DispatchList> GetSalesInvoiceListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // Returned as is when the request fails or throws, so callers receive an empty list
            // rather than null.
            DispatchList searchResult = new DispatchList();

            try
            {
                UserInfo selectedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is off so that the Cookie header added by hand below
                // is sent exactly as built.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    // Null becomes an empty string, which makes every pattern '%%' and matches all
                    // rows. Single quotes are doubled so the keyword stays inside the quoted like
                    // patterns, for example O'Neil becomes O''Neil.
                    string safeKeyword = (searchKeyword ?? "").Replace("'", "''");
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "";
                    payload.ViewID = "1000037";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    // Matches the keyword as a substring of any one of the four columns.
                    payload.FilterString = "DocName like '%" + safeKeyword + "%' OR BranchName like '%" + safeKeyword + "%' OR CompanyName like '%" + safeKeyword + "%' OR ContactName like '%" + safeKeyword + "%'";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Asks for at most 50 rows, with no page number given.
                    payload.PageSize = "50";

                    string url = AppSetting.apiURL + "dms/Query";
                    var json = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(json);

                    // Session values come from the stored user, and a null AWSELB is sent as an
                    // empty value.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + selectedUser.CookiesAuthenticationToken + "; SessionKey=" + selectedUser.SessionKey + ";AWSELB=" + (selectedUser.AWSELB == null ? "" : selectedUser.AWSELB));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    // On a failure status the body is not read, and the empty list from above is
                    // returned.
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        searchResult = JsonConvert.DeserializeObject<DispatchList>(responseContent);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return searchResult;
        }


        public async Task<NewDispatchlist> GetInfoForNewSalesInvoice(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo selectedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Resets the shared newDispatchlist field before the request, so a failed call
                // does not return the previous call's data.
                newDispatchlist = new NewDispatchlist();
                HttpClientHandler handler = new HttpClientHandler();
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "SaleInvoiceDocument";
                    payload.EntityID = "0";
                    payload.CompanyID = companyID;
                    payload.EntityViewID = "1000038";
                    string url = AppSetting.apiURL + "Dms/Create";
                    var json = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + selectedUser.CookiesAuthenticationToken + "; SessionKey=" + selectedUser.SessionKey + ";AWSELB=" + (selectedUser.AWSELB == null ? "" : selectedUser.AWSELB));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(responseContent);
                    }
                }
            }
            catch (Exception e)
            {
            }

            // Returns the field, which holds the deserialized response only if the post succeeded.
            return newDispatchlist;
        }
    }
}
