/*
 * Requests a list from the dms/Query endpoint for one company by posting a JSON query payload.
 * Authentication is sent twice: as token and key fields in the body, and as a Cookie header built
 * from the last logged-in user's session values. A successful response is deserialized into a
 * StockPointListforNewSale. A non-success status, or any exception along the way, returns the
 * freshly constructed instance instead of null.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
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
        public async Task<StockPointListforNewSale> GetPlaceofSupplyList(string authenticationToken, string managerKey, long companyID)
        {
            StockPointListforNewSale placeofSupplyobject = new StockPointListforNewSale();
            try
            {
                // Its session values feed the Cookie header; if no user comes back, the resulting
                // exception is swallowed by the catch below.
                var lastLoginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // With the handler's cookie container disabled, the manually added Cookie header
                // is sent as written rather than being replaced by the handler.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "1001454";
                    payload.ViewID = "1000011";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Asks for at most 50 rows and leaves PageNumber empty.
                    payload.PageSize = "50";
                    string RequestUri = (AppSetting.apiURL + "dms/Query");
                    var json = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoginUser.CookiesAuthenticationToken + "; " +
                        "SessionKey=" + lastLoginUser.SessionKey + ";AWSELB=" + lastLoginUser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = null;

                    response = await client.PostAsync(RequestUri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseStr = await response.Content.ReadAsStringAsync();
                        // The field is assigned only after deserialization succeeds, so malformed
                        // JSON leaves the default instance in place.
                        placeofSupplyobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseStr);
                    }


                }
            }
            catch (Exception ex)
            {
            }
            return placeofSupplyobject;

        }
    }
}
