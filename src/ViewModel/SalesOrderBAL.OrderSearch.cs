/*
 * Searches sales orders by posting a query to the dms/Query endpoint and returning the
 * deserialized SalesOrderList. The keyword is matched with LIKE against five text columns, the
 * request is limited to one company and the sales-list view, and a page size of 50 is asked for.
 * Cookie values come from the last logged-in user held by ANLoginManager.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SalesOrderList> GetOrderListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // Starts empty and is only replaced after a successful response, so a thrown exception
            // or a non-success status returns this empty instance.
            SalesOrderList searchResult = new SalesOrderList();
            try
            {
                UserInfo info = ANLoginManager.getInstance().GetLastLoggedUser();

                var handler = new HttpClientHandler
                {
                    UseCookies = false //To Prevent duplication of AWS Cookies in header
                };

                using (HttpClient client = new HttpClient(handler))
                {
                    // Doubles single quotes so the keyword stays inside the quoted LIKE patterns,
                    // e.g. it's becomes it''s; a null keyword becomes empty, giving '%%' for each
                    // column.
                    string escapedKeyword = (searchKeyword ?? "").Replace("'", "''");

                    var payload = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        FieldID = "",
                        ViewID = AppSetting.viewIDforSaleslist,
                        FilterCompanyID = companyID,
                        SelectString = "",
                        FilterString = "DocName like '%" + escapedKeyword + "%' OR FenbelixStatusName like '%" + escapedKeyword + "%' OR BranchName like '%" + escapedKeyword + "%' OR StatusName like '%" + escapedKeyword + "%' OR ContactName like '%" + escapedKeyword + "%'",
                        SortString = "",
                        IsDistinct = "false",
                        PageNumber = "",
                        PageSize = "50",
                    };

                    string url = AppSetting.apiURL + "dms/Query";

                    var json = JsonConvert.SerializeObject(payload);

                    var httpContent = new StringContent(json);
                    // Cookies go in a raw header built from the user's token, session key and
                    // AWSELB value, which is why the handler's own cookie handling is off.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + info.CookiesAuthenticationToken + "; SessionKey=" + info.SessionKey + ";AWSELB=" + info.AWSELB + "" ?? "");
                    //Setting the content type explicitly
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);


                    // A failed status skips reading the body, leaving the empty default.
                    if (response.IsSuccessStatusCode)
                    {
                        var sTemp = await response.Content.ReadAsStringAsync();

                        searchResult = JsonConvert.DeserializeObject<SalesOrderList>(sTemp);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return searchResult;
        }
    }
}
