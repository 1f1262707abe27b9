/*
 * Fetches a company's stock point list by posting a JSON query to the API's dms/Query endpoint. It
 * authenticates with the given token and manager key, plus session cookies from the last logged-in
 * user. The reply is deserialized into the result. A non-success status or any exception returns
 * the empty object created at the start.
 */
using System.Threading.Tasks;
using System;
using System.Net;
using System.Net.Http;
using MelvoBex.Models;
using Newtonsoft.Json;


namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetStockPointList(string authenticationToken, string managerKey, long companyID)
        {

            // Created before the request so that the empty instance is what gets returned when the
            // call fails or the status is not a success.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();

            try
            {
                MelvoBex.Models.UserInfo user = MelvoBex.Utils.ANLoginManager.getInstance().GetLastLoggedUser();
                // Automatic cookie handling is off so that the session values can go out as the
                // raw Cookie header added below.
                var handler = new HttpClientHandler { UseCookies = false };

                using (var client = new HttpClient(handler))
                {
                    dynamic POSTBodyData = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null token or manager key, and the catch then returns the
                    // empty result.
                    POSTBodyData.AuthenticationToken = authenticationToken.Trim();
                    POSTBodyData.ManagerKey = managerKey.Trim();
                    POSTBodyData.FieldID = "7884";
                    POSTBodyData.ViewID = "1000011";
                    POSTBodyData.FilterCompanyID = companyID;
                    POSTBodyData.SelectString = "";
                    POSTBodyData.FilterString = "";
                    POSTBodyData.SortString = "";
                    POSTBodyData.IsDistinct = "false";
                    POSTBodyData.PageNumber = "";
                    POSTBodyData.PageSize = "50";
                    string url = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";
                    string json = JsonConvert.SerializeObject(POSTBodyData);

                    var content = new StringContent(json);
                    // Reads three session values from the last logged-in user, so a null user
                    // throws here and also ends in the empty result.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseObject = await response.Content.ReadAsStringAsync();
                        // Replaces the empty instance only after a success status.
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseObject);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return stockPointDataobject;
        }

    }
}
