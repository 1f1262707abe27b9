/*
 * Posts a query for one company to the dms/Query endpoint of the configured API and turns the JSON
 * reply into a StockPointListforNewSale. The request carries the session cookies of the last
 * logged-in user from ANLoginManager, so a user must have logged in before this runs.
 */
using System;
using System.Net.Http;
using System.Net;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;
using MelvoBex.Models;
using System.Threading.Tasks;
using System.Dynamic;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<StockPointListforNewSale> GetPurchaseOrderORReceiptList(string authenticationToken, string managerKey, long companyID)
        {
            // This object is returned unchanged when the status is not a success or when any
            // exception is caught, so callers get an empty result instead of an exception.
            var stockPointDataobject = new StockPointListforNewSale();
            try
            {

                var handler = new HttpClientHandler();
                // Cookies are turned off on the handler so that the Cookie header built by hand
                // below is what reaches the server.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic postData = new ExpandoObject();
                    // If the token or key is null, Trim throws and the catch returns the empty
                    // result.
                    postData.AuthenticationToken = authenticationToken.Trim();
                    postData.ManagerKey = managerKey.Trim();
                    postData.FieldID = "1000819";
                    postData.ViewID = "1000068";
                    postData.FilterCompanyID = companyID;
                    postData.SelectString = "";
                    postData.FilterString = "";
                    postData.SortString = "";
                    postData.IsDistinct = "false";
                    postData.PageNumber = "";
                    postData.PageSize = "50";

                    string url = AppSetting.apiURL + "dms/Query";
                    var objectdata = JsonConvert.SerializeObject(postData);
                    var jsonData = new StringContent(objectdata);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken="+ userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    jsonData.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, jsonData);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseBody);
                    }
                }
            }
            catch (Exception ex)
            { }
            return stockPointDataobject;
        }
    }
}
