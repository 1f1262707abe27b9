/*
 * Fetches ship-to-party records for one contact by posting a query to the "dms/Query" endpoint and
 * deserializing the JSON reply. The caller's token and manager key go in the JSON body, while the
 * cookie values of the last logged-in user go in a Cookie header. Any failure returns the empty
 * result object created at the start.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using static Android.App.DownloadManager;
using static Android.Provider.MediaStore;
using static Android.Provider.Settings;
using static Android.Widget.AdapterView;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        #region Fetch ShipTo-Party Numbers List


        /// <summary>
        /// srnID is placed as-is inside an "in (...)" list, so it should be a comma-separated list
        /// of IDs; for example, contactID 7 and srnID "3,5" give "PrimaryContactID=7 And STPID in
        /// (3,5)".
        /// </summary>
        public async Task<StockPointListforNewSale> GetShiptoPartyNumberList(string authenticationToken, string managerKey, long contactID, string srnID, long defaultcompanyID)
        {
            // Created before the try block so callers get an empty object rather than null when
            // the request fails.
            StockPointListforNewSale siteReferenceObject = new StockPointListforNewSale();
            try
            {
                UserInfo UserCookies = ANLoginManager.getInstance().GetLastLoggedUser();
                // Turning off the handler's cookie handling lets the Cookie header added by hand
                // below reach the server.
                HttpClientHandler handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim(); ;
                    payload.FieldID = AppSetting.STPFieldID;
                    payload.ViewID = AppSetting.STPViewID; ;
                    payload.FilterCompanyID = defaultcompanyID;
                    payload.SelectString = "";
                    //---------Conditional filter based on SRN ID    18-12-2020
                    payload.FilterString = "PrimaryContactID=" + contactID + " And STPID in (" + srnID + ")";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Only one page of at most 50 rows is requested.
                    payload.PageSize = "50";
                    var url = CommonMethods.AppSetting.apiURL + "dms/Query";

                    var jsondata = JsonConvert.SerializeObject(payload);
                    var data = new StringContent(jsondata);
                    // Sends the stored user's authentication token, session key and load-balancer
                    // cookie together.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + UserCookies.CookiesAuthenticationToken
                    + "; SessionKey=" + UserCookies.SessionKey + ";AWSELB=" + UserCookies.AWSELB ?? "");
                    data.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    using (var response = await client.PostAsync(url, data))
                    {
                        // A non-success status leaves the empty object in place.
                        if (response.IsSuccessStatusCode)
                        {
                            // the request was successful
                            var responseData = await response.Content.ReadAsStringAsync();

                            // deserialize the JSON data into the stock point list
                            siteReferenceObject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Because exceptions are caught with no action, an empty object can mean either no
            // matches or a failed call.
            return siteReferenceObject;


        }
        #endregion
    }
}
