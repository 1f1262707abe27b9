/*
 * Fetches the stock point list for a company by posting a query payload as JSON to the server's
 * dms/Query endpoint, with session cookies taken from the last logged-in user. The response body
 * is deserialized into a StockPointListforNewSale, and an empty instance is returned when anything
 * goes wrong.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Android.Widget;
using MelvoBex.CommonMethods;
using System.Threading.Tasks;
using Android.Content;
using MelvoBex.Models;
using MelvoBex.Utils;
using Android.OS;

using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Icu.Util;
namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {

        #region "Common List"
        public async Task<StockPointListforNewSale> GetStockPointList(string authenticationToken, string managerKey, long companyID)
        {
            // Default result, returned unchanged when the status code is not successful or any
            // exception is swallowed below.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                // The cookie values for the request header come from this stored user, not from
                // the token parameters.
                var UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                var httpClientHandler = new HttpClientHandler();
                // The handler does not manage cookies itself, because the Cookie header is built
                // by hand further down.
                httpClientHandler.UseCookies = false;
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    // A null token or manager key throws here, and the catch below turns that into
                    // an empty result.
                    payload.AuthenticationToken = authenticationToken.Trim();

                    payload.ManagerKey = managerKey.Trim();


                    payload.FieldID = AppSetting.dsStockPointFieldID;
                    payload.ViewID = "1000081";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "50";
                    // The query selects one view by its fixed ViewID and filters it by companyID,
                    // with every other option sent as a string.
                    string url = AppSetting.apiURL + "dms/Query";
                    var Jsonobj = JsonConvert.SerializeObject(payload);
                    var httpContent = new StringContent(Jsonobj);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + UserInfo.CookiesAuthenticationToken +
                        "; SessionKey=" + UserInfo.SessionKey + ";AWSELB=" + UserInfo.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        //Api request and response from server in sending model object.
                        var responseBody = await response.Content.ReadAsStringAsync();
                        // The response JSON is mapped directly onto the model type.
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseBody);

                    }

                }
            }
            catch (Exception ex)
            {


            }
            return stockPointDataobject;
        }

        #endregion


    }
}
