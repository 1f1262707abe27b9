/*
 * Fetches one page of sales invoice records for a company by posting a JSON query to the service's
 * dms/Query endpoint. The request is authenticated both by token fields in the body and by session
 * cookies of the last logged-in user. The response body is deserialized into a DispatchList, which
 * is also kept in a public field, and any exception yields whatever that field holds at that
 * moment.
 */
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        public DispatchList dispatchObject;
        public NewDispatchlist newDispatchlist;
        public async Task<DispatchList> GetSalesInvoiceList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Set before the request so that a non-success status, or an exception after this
                // point, returns an empty list instead of the previous call's result.
                dispatchObject = new DispatchList();

                System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler();
                // Disabled so the Cookie header added below is sent as written rather than coming
                // from a cookie container.
                httpClientHandler.UseCookies = false;
                using (var client = new System.Net.Http.HttpClient(httpClientHandler))
                {
                    dynamic jsonData = new System.Dynamic.ExpandoObject();
                    jsonData.AuthenticationToken = authenticationToken.Trim();
                    jsonData.ManagerKey = managerKey.Trim();
                    jsonData.FieldID = "";
                    jsonData.ViewID = "1000037";
                    jsonData.FilterCompanyID = companyID;
                    jsonData.SelectString = "";
                    jsonData.FilterString = "";
                    jsonData.SortString = "";
                    jsonData.IsDistinct = "false";
                    // The page number is passed through unchanged, and PageSize requests 50 rows
                    // per page.
                    jsonData.PageNumber = currentPageNo;
                    jsonData.PageSize = "50";
                    var api = CommonMethods.AppSetting.apiURL + "dms/Query";
                    var serializedData = JsonConvert.SerializeObject(jsonData);
                    var httpContent = new System.Net.Http.StringContent(serializedData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(api, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        // Only a success status replaces the empty list with the parsed content.
                        dispatchObject = JsonConvert.DeserializeObject<DispatchList>(content);
                    }
                }


            }
            catch (Exception ex)
            {
            }
            return dispatchObject;
        }
    }
}
