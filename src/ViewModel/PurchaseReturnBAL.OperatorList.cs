/*
 * Sends a JSON query to the server's "dms/Query" endpoint and returns the reply parsed as a
 * StockPointListforNewSale. The method builds a dynamic filter from the caller's tokens and
 * company ID, adds cookies from the last logged-in user, and parses the body only when the status
 * is successful. Any other outcome, including a thrown exception, returns the empty instance
 * created at the start.
 */
using System;
using System.Net;
using System.Net.Http;

using System.Threading.Tasks;
using Android.Content;
using Android.Widget;

using MelvoBex.Models;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        public async Task<StockPointListforNewSale> GetOperatorList(string authenticationToken, string managerKey, long companyID)
        {
            // This default is returned unchanged when the request fails, returns a non-success
            // status or throws.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();

            try
            {
                UserInfo userData = MelvoBex.Utils.ANLoginManager.getInstance().GetLastLoggedUser();

                // With UseCookies off, the handler has no cookie container, so the Cookie header
                // added by hand below is sent as written.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic filterFieldInfo = new System.Dynamic.ExpandoObject();

                    // Trim throws on a null token, and the catch then makes the method return the
                    // empty default.
                    filterFieldInfo.AuthenticationToken = authenticationToken.Trim();
                    filterFieldInfo.ManagerKey = managerKey.Trim();
                    filterFieldInfo.FieldID = "1001710";
                    filterFieldInfo.ViewID = "1000081";
                    filterFieldInfo.FilterCompanyID = companyID;
                    filterFieldInfo.SelectString = "";
                    filterFieldInfo.FilterString = "";
                    filterFieldInfo.SortString = "";
                    filterFieldInfo.IsDistinct = "false";
                    filterFieldInfo.PageNumber = "";
                    // Asks for up to 50 rows and leaves PageNumber empty.
                    filterFieldInfo.PageSize = "50";
                    var APIUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";

                    // The ExpandoObject serializes as a JSON object whose property names match the
                    // members set above.
                    var JSONObject = Newtonsoft.Json.JsonConvert.SerializeObject(filterFieldInfo);
                    var postData = new StringContent(JSONObject);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userData.CookiesAuthenticationToken + "; SessionKey=" + userData.SessionKey + ";AWSELB=" + userData.AWSELB ?? "");
                    postData.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(APIUrl, postData);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();

                        stockPointDataobject = Newtonsoft.Json.JsonConvert.DeserializeObject<StockPointListforNewSale>(json);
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
