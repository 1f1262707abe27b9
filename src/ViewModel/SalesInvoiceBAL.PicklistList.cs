/*
 * Posts a query to the dms/Query endpoint on the configured API base URL and turns the JSON reply
 * into a DispatchList. The request carries the caller's token, manager key and company ID, along
 * with cookies taken from the last logged user. Any failure yields an empty DispatchList instead
 * of an exception.
 */
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using MelvoBex.Views;
using Newtonsoft.Json;
using MelvoBex.Models;
using Android.Content;
using MelvoBex.Utils;
using System.Net.Http.Headers;
using Java.IO;
using Android.Views;
using Android.Provider;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {

        /// <summary>
        /// Asynchronously retrieves the picklist in a new sales invoice.
        /// </summary>
        /// <param name="authenticationToken">The authentication token.</param>
        /// <param name="managerKey">The manager key.</param>
        /// <param name="companyID">The company ID.</param>
        /// <returns>DispatchList object containing the picklist retrieved.</returns>
        public async Task<DispatchList> GetPicklistInNewSalesInvoice(string authenticationToken, string managerKey, long companyID)
        {
            // This starts as an empty DispatchList so callers get a non-null object when the call
            // fails, returns a non-success status, or throws.
            DispatchList dispatchlistObject = new DispatchList();
            try
            {
                // Cookie values come from the stored user, not from the parameters; if this
                // returns null, the dereference when building the Cookie header throws and is
                // caught below.
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are turned off on the handler so the hand-built Cookie header is sent as
                // written rather than managed by a cookie container.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false,
                }; using (var client = new HttpClient(handler))
                {
                    dynamic requestBody = new ExpandoObject();                    
                    // Trim throws on a null token or key, and the catch turns that into the empty
                    // result.
                    requestBody.AuthenticationToken = authenticationToken.Trim();
                    requestBody.ManagerKey = managerKey.Trim();
                    requestBody.FieldID = "1001477";
                    requestBody.ViewID = "1000038";
                    requestBody.FilterCompanyID = companyID;
                    requestBody.SelectString = "";
                    requestBody.FilterString = "";
                    requestBody.SortString = "";
                    requestBody.IsDistinct = "false";
                    requestBody.PageNumber = "";
                    requestBody.PageSize = "50";

                    string GetDispatchesInNewSalesInvoice_URL = CommonMethods.AppSetting.apiURL + "dms/Query";

                    var body = JsonConvert.SerializeObject(requestBody);
                    StringContent httpContent = new StringContent(body);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");

                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var apiCallTask = client.PostAsync(GetDispatchesInNewSalesInvoice_URL, httpContent);

                    var result = await apiCallTask;
                    // On a non-success status the body is not read and the empty object from the
                    // start is returned.
                    if (result.IsSuccessStatusCode)
                    {
                        var responseString = await result.Content.ReadAsStringAsync();
                        dispatchlistObject = JsonConvert.DeserializeObject<DispatchList>(responseString);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Both the success path and the catch reach this line, so callers cannot tell a failed
            // call from an empty list.
            return dispatchlistObject;
        }
    }
}
