/*
 * Fetches a list from the server's dms/Query endpoint for one company. It posts a JSON query built
 * from the caller's tokens and the last logged-in user's cookie values, and turns a successful
 * reply into a StockPointListforNewSale. A non-success status or any exception yields an empty
 * object rather than an error.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Java.Lang;
using Java.Net;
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
        public async Task<StockPointListforNewSale> GetDamageReasonList(string authenticationToken, string managerKey, long companyID)
        {
            // Created up front so callers get an empty, non-null result when the request fails,
            // returns a non-success status or throws.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                // Cookies are turned off on the handler, so the Cookie header set by hand below is
                // sent as written instead of being managed by a cookie container.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    UserInfo loggeduser = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic item = new ExpandoObject();
                    // Trim throws if either token is null, and the catch below then returns the
                    // empty result.
                    item.AuthenticationToken = authenticationToken.Trim();
                    item.ManagerKey = managerKey.Trim();
                    item.FieldID = "1000316";
                    item.ViewID = "1000068";
                    item.FilterCompanyID = companyID;
                    item.SelectString = "";
                    item.FilterString = "";
                    item.SortString = "";
                    item.IsDistinct = "false";
                    item.PageNumber = "";
                    // The page size is fixed at 50 and the page number is left empty, so only one
                    // page is requested.
                    item.PageSize = "50";

                    string url = AppSetting.apiURL + "dms/Query";

                    var json = JsonConvert.SerializeObject(item);
                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggeduser.CookiesAuthenticationToken + "; SessionKey=" + loggeduser.SessionKey + ";AWSELB=" + loggeduser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(result);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            return stockPointDataobject;
        }
    }
}
