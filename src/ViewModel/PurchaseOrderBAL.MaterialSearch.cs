/*
 * Searches materials by code or name through a POST to the dms/Query endpoint, authenticating with
 * body fields and with cookies taken from the last logged-in user. A non-success status or any
 * exception yields an empty StockPointListforNewSale rather than an error.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetMaterialListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // This default is what the method returns whenever the request fails or throws.
            var materialListDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler httpClientHandler = new HttpClientHandler();
                // Cookie handling is turned off on the handler so that the Cookie header built by
                // hand below is the one that gets sent.
                httpClientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(httpClientHandler))
                {
                    // A null keyword becomes empty, which matches every row, and single quotes are
                    // doubled so the keyword stays inside the quoted literal, e.g. O'Neil becomes
                    // O''Neil.
                    string escapedKeyword = (searchKeyword ?? "").Replace("'", "''");
                    dynamic serverData = new ExpandoObject();
                    // A null token or manager key throws here, and the method then returns the
                    // empty default.
                    serverData.AuthenticationToken = authenticationToken.Trim();
                    serverData.ManagerKey = managerKey.Trim();
                    serverData.FieldID = "1001028";
                    serverData.ViewID = "1000011";
                    serverData.FilterCompanyID = companyID;
                    serverData.SelectString = "";
                    serverData.FilterString = "Code like '%" + escapedKeyword + "%' OR Name like '%" + escapedKeyword + "%'";
                    serverData.SortString = "";
                    serverData.IsDistinct = "false";
                    serverData.PageNumber = "";
                    // Each call returns at most 50 matches.
                    serverData.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";
                    var values = JsonConvert.SerializeObject(serverData);
                    var content = new StringContent(values);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage responseMessage = await client.PostAsync(url, content);
                    // A non-success status leaves the empty default in place.
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        string message = await responseMessage.Content.ReadAsStringAsync();
                        materialListDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(message);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return materialListDataobject;
        }
    }
}
