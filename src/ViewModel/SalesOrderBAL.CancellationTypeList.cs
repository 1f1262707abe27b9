/*
 * Fetches the cancellation-type list for one company by posting a JSON query to the server's
 * dms/Query endpoint and deserializing the reply into a StockPointListforNewSale. The request body
 * carries the caller's token and manager key along with the cancellation field and view IDs from
 * AppSetting. A Cookie header is built from the last logged-in user held by ANLoginManager. A
 * failure returns an empty result object instead of throwing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using MelvoBex.Models;
using System.Dynamic;
using MelvoBex.CommonMethods;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetCancellationTypeList(string authenticationToken, string managerKey, long companyID)
        {
            // Created up front so that a non-success status or any exception still returns this
            // empty instance rather than null.
            StockPointListforNewSale billingTypeobject = new StockPointListforNewSale();
            try
            {
                var loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Turning off the handler's cookie handling lets the Cookie header added by hand
                // below be sent as written.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    // A null token or manager key throws here, and the catch then leaves the empty
                    // result in place.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = AppSetting.cancellationFieldID;
                    payload.ViewID = AppSetting.cancellationViewID;
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "50";

                    string Uri = AppSetting.apiURL + "dms/Query";

                    var json = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(json);

                    // The session values come from the stored login and not from the method's
                    // parameters.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken + "; SessionKey=" + loggedUser.SessionKey + ";AWSELB=" + loggedUser.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(Uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();
                        // The empty instance is replaced only when the status code reports
                        // success.
                        billingTypeobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(jsonResult);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return billingTypeobject;
        }
    }
}
