/*
 * Searches materials through a remote query endpoint, matching a keyword against code or name, and
 * returns the deserialized list. It builds a dynamic JSON payload from the caller's credentials,
 * company and keyword, adds a cookie header built from the last logged-in user's session values,
 * and posts it. On a non-success status or any exception it returns the empty object created at
 * the start.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;
using static Android.Provider.MediaStore;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetMaterialListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // Default result, returned unchanged when the request fails or throws.
            var materialListDataobject = new StockPointListforNewSale();
            try
            {
                var userDetails = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are turned off on the handler so that the hand-built Cookie header added
                // below is the one sent.
                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {

                    dynamic payload = new ExpandoObject();

                    // A null keyword becomes empty, and single quotes are doubled to stay inside
                    // the quoted like patterns, e.g. O'Neil becomes O''Neil.
                    var escapedKeyword = (searchKeyword ?? "").Replace("'", "''");

                    // A null token or manager key throws here, which the catch turns into the
                    // empty result.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "1001028";
                    payload.ViewID = "1000034";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "Code like '%" + escapedKeyword + "%' OR Name like '%" + escapedKeyword + "%'";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // At most 50 rows are requested, with the page number left blank.
                    payload.PageSize = "50";



                    var url = CommonMethods.AppSetting.apiURL + "dms/Query";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userDetails.CookiesAuthenticationToken + "; SessionKey=" + userDetails.SessionKey + ";AWSELB=" + userDetails.AWSELB ?? "");

                    var stringContent = new StringContent(JsonConvert.SerializeObject(payload));
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, stringContent);

                    if (response.IsSuccessStatusCode)
                    {
                        string apiResponse = await response.Content.ReadAsStringAsync();

                        // Only a success status replaces the default object with the parsed
                        // response.
                        materialListDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(apiResponse);
                    }
                }


            }
            catch (Exception ex)
            {

            }
            return materialListDataobject;

        }

    }
}
