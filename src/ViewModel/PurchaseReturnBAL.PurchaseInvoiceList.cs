/*
 * Posts a query to the service's dms/Query endpoint and turns the JSON reply into a
 * StockPointListforNewSale. The request body is a dynamic object built from the caller's token,
 * manager key and company ID, plus fixed field and view IDs, and serialized with Json.NET. The
 * session cookies come from the last logged-in user. If the request throws or returns an
 * unsuccessful status, the empty object created at the start is returned.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        #region GetPurchaseInvoice

        public async Task<StockPointListforNewSale> GetPurchaseInvoiceList(string authenticationToken, string managerKey, long companyID)
        {
            // Created first so that callers get this empty object back when the request fails or
            // throws.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo objUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is off so that the Cookie header added below is sent as written,
                // not taken from a cookie container.
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic sendServiceSearchString = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null token or key; the catch below then returns the empty
                    // result.
                    sendServiceSearchString.AuthenticationToken = authenticationToken.Trim();
                    sendServiceSearchString.ManagerKey = managerKey.Trim();
                    sendServiceSearchString.FieldID = "1000827";
                    sendServiceSearchString.ViewID = "1000081";
                    sendServiceSearchString.FilterCompanyID = companyID;
                    sendServiceSearchString.SelectString = "";
                    sendServiceSearchString.FilterString = "";
                    sendServiceSearchString.SortString = "";
                    sendServiceSearchString.IsDistinct = "false";
                    // The select, filter and sort strings and the page number are left empty, and
                    // the page size asks for 50 rows.
                    sendServiceSearchString.PageNumber = "";
                    sendServiceSearchString.PageSize = "50";

                    var apiURL = AppSetting.apiURL + "dms/Query";
                    var jsonSearchOptions = JsonConvert.SerializeObject(sendServiceSearchString);

                    StringContent content = new StringContent(jsonSearchOptions);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUserInfo.CookiesAuthenticationToken +
                        "; SessionKey=" + objUserInfo.SessionKey + ";AWSELB=" + objUserInfo.AWSELB ?? "");



                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(apiURL, content);

                    // The body is read and parsed only for success status codes.
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(jsonResult);
                    }
                }
            }
            catch (Exception ee)
            {
            }

            return stockPointDataobject;
        }
        #endregion
    }
}
