/*
 * Fetches the stock point list for one company by posting a JSON query to the server's dms/Query
 * endpoint. It authenticates with the passed token and manager key plus session cookies from the
 * last logged-in user. The deserialized reply is returned, or an empty result when the call fails.
 */
using Android.Util;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<StockPointListforNewSale> GetStockPointList(string authenticationToken, string managerKey, long companyID)
        {
            // This empty object is the result whenever the status is not a success or any step
            // throws, so callers cannot tell a failure from an empty list.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo userAuthenticationInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Cookie handling is off so the Cookie header built below is sent exactly as
                // written.
                handler.UseCookies = false;

                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic header = new ExpandoObject();
                    // A null token or manager key throws here; the catch then returns the empty
                    // object.
                    header.AuthenticationToken = authenticationToken.Trim();
                    header.ManagerKey = managerKey.Trim();
                    header.FieldID = AppSetting.dsStockPointFieldID;
                    header.ViewID = "1000068";
                    header.FilterCompanyID = companyID;
                    header.SelectString = "";
                    header.FilterString = "";
                    header.SortString = "";
                    header.IsDistinct = "false";
                    header.PageNumber = "";
                    // Only one page of at most 50 rows is asked for.
                    header.PageSize = "50";

                    var postURL = AppSetting.apiURL + "dms/Query";
                    var jsonObjectStr = JsonConvert.SerializeObject(header);
                    var content = new StringContent(jsonObjectStr);
                    // Null user fields join the string as empty text.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userAuthenticationInfo.CookiesAuthenticationToken + "; SessionKey=" + userAuthenticationInfo.SessionKey + ";AWSELB=" + userAuthenticationInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(postURL, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var serverResponse = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(serverResponse);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Exceptions are swallowed, so this always returns without throwing.
            return stockPointDataobject;
        }
    }
}
