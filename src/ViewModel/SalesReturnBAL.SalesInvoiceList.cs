/*
 * Fetches a company's sales invoice list by posting a query to the service's dms/Query endpoint
 * and deserializing the JSON reply into a DispatchList. The caller's token and manager key go in
 * the body, while cookie values come from the last logged-in user. Failures yield an empty
 * DispatchList.
 */
using Android.Content;
using Android.Util;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {

        /// <summary>
        /// Purpose: To Get SalesinVoiceList by CompanyID
        /// </summary>
        public async System.Threading.Tasks.Task<DispatchList> GetSalesInvoicelist(string authenticationToken, string managerKey, long companyID)
        {

            // Starts as an empty list, so a non-success status or an exception still returns a
            // non-null object.
            DispatchList dispatchlistObject = new DispatchList();
            try
            {
                // Cookie values come from this user rather than the parameters.
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                // Automatic cookie handling is off, so the Cookie header added below is the one
                // sent.
                HttpClientHandler httpClientHandler = new HttpClientHandler { UseCookies = false };

                using (var client = new HttpClient(httpClientHandler))
                {
                    // Fixed field and view IDs, filtered by company, 50 rows per page with no page
                    // number given.
                    var request = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        FieldID = "1000652",
                        ViewID = "1000044",
                        FilterCompanyID = companyID,
                        SelectString = "",
                        FilterString = "",
                        SortString = "",
                        IsDistinct = "false",
                        PageNumber = "",
                        PageSize = "50"
                    };
                                     
                    string stringData = AppSetting.apiURL + "dms/Query";

                    var contentData = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                    client.DefaultRequestHeaders.Add("Cookie", ("AuthenticationToken=" + user.CookiesAuthenticationToken 
                        + "; SessionKey=" + user.SessionKey) + ";AWSELB=" + user.AWSELB ?? "");
                    contentData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(stringData, contentData);

                    if (response.IsSuccessStatusCode)
                    {
                        //Succsess
                        var apidata = await response.Content.ReadAsStringAsync();
                        // Replaces the empty default only when the status code indicates success.
                        dispatchlistObject = Newtonsoft.Json.JsonConvert.DeserializeObject<DispatchList>(apidata);                

                    }
                    
                }
            }
            catch (Exception ex)
            {
            }
            // Any exception is caught above, so the empty default is returned instead.
            return dispatchlistObject;
        }

    }

}
