/*
 * Fetches the DSR list for a new sales order by posting a query to the server's dms/Query
 * endpoint. The request carries the caller's token and manager key, the configured field and view
 * IDs, and the last logged-in user's session cookies. The JSON reply is read into a
 * StockPointListforNewSale.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {

        #region DSR list for New Sales Order
        public async Task<StockPointListforNewSale> GetDSRList(string authenticationToken, string managerKey, long companyID)
        {
            // Created up front so the caller gets this empty object instead of an exception when
            // the request fails, the status is not a success, or any step throws.
            StockPointListforNewSale DSRDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo objUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off on the handler so the Cookie header built by hand
                // below is the one sent.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic parameter = new System.Dynamic.ExpandoObject();
                    // A null token or key throws here and ends in the empty result.
                    parameter.AuthenticationToken = authenticationToken.Trim();
                    parameter.ManagerKey = managerKey.Trim();
                    parameter.FieldID = AppSetting.dsDSRFieldID;
                    parameter.ViewID = AppSetting.dsDSRViewID;
                    parameter.FilterCompanyID = companyID;
                    parameter.SelectString = "";
                    parameter.FilterString = "";
                    parameter.SortString = "";
                    parameter.IsDistinct = "false";
                    parameter.PageNumber = "";
                    // Only 50 rows are asked for, with PageNumber left blank.
                    parameter.PageSize = "50";
                    string url = AppSetting.apiURL + "dms/Query";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUser.CookiesAuthenticationToken + "; SessionKey=" + objUser.SessionKey + ";AWSELB=" + objUser.AWSELB ?? "");
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(parameter));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        // The result is replaced only on a success status; otherwise the empty
                        // object from the start stays.
                        DSRDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(json);
                    }


                }
            }
            catch (Exception ex)
            {
            }
            return DSRDataobject;
        }
        #endregion

    }
}
