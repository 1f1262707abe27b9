/*
 * Posts a company-filtered query to the "dms/Query" endpoint and deserializes the JSON reply into
 * a StockPointListforNewSale. The request body is built as an ExpandoObject. It is authenticated
 * by the trimmed token and manager key, plus a Cookie header taken from the last logged-in user. A
 * non-success status or any exception returns the freshly created empty object instead.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using MelvoBex.CommonMethods;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;
using Android.Net;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetSiteReferenceNumberList(string authenticationToken, string managerKey, long defaultcompanyID)
        {
            // Created up front so that the failure paths and the exception path return this empty
            // instance.
            StockPointListforNewSale siteReferenceObject = new StockPointListforNewSale();
            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Turning off the handler's own cookie handling lets the manually added Cookie
                // header below go out as written.
                handler.UseCookies = false;
                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic searchRequest = new System.Dynamic.ExpandoObject();
                    searchRequest.AuthenticationToken = authenticationToken.Trim();
                    searchRequest.ManagerKey = managerKey.Trim();
                    searchRequest.FieldID = "1000158";
                    searchRequest.ViewID = "1000011";
                    searchRequest.FilterCompanyID = defaultcompanyID;
                    searchRequest.SelectString = "";
                    // The filter is built by concatenation, so a defaultcompanyID of 42 yields
                    // "CompanyID = 42".
                    searchRequest.FilterString = "CompanyID = " + defaultcompanyID;
                    searchRequest.SortString = "";
                    searchRequest.IsDistinct = "false";
                    searchRequest.PageNumber = "";
                    searchRequest.PageSize = "1000";
                    searchRequest.UseArchiveData = "";


                    string theURL = AppSetting.apiURL + "dms/Query";

                    dynamic payload = JsonConvert.SerializeObject(searchRequest);
                    StringContent queryString = new StringContent(payload);


                    // If userinfo is null, this dereference throws, and the catch returns the
                    // empty object.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken
                        + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");

                    queryString.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(theURL, queryString);

                    if (response.IsSuccessStatusCode)
                    {
                        string responsebody = await response.Content.ReadAsStringAsync();

                        // The default object is replaced only when the status code is in the 2xx
                        // range.
                        siteReferenceObject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responsebody);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return siteReferenceObject;
        }
    }
}
