/*
 * Posts a query to the server's dms/Query endpoint for the ship-to party list matching one SRN and
 * returns it as a StockPointListforNewSale. Session cookies come from the last logged-in user, and
 * the request body is a dynamic object serialized to JSON. On a failed status or any exception the
 * caller gets the object as it stood before the failure, usually the empty one created at the
 * start.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Java.Lang;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetShiptoPartyNumberList(string authenticationToken, string managerKey, string srnID, long defaultcompanyID)
        {
            // Created up front so every exit path has something to return.
            StockPointListforNewSale siteReferenceObject = new StockPointListforNewSale();
            try
            {
                // Login response property values
                UserInfo infoObject = ANLoginManager.getInstance().GetLastLoggedUser();

                // With UseCookies off, the handler keeps no cookie container, so the Cookie header
                // added by hand below is sent as written.
                using (var httpClientHandler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic postData = new ExpandoObject();
                    // A null token or key throws here, which the catch turns into returning the
                    // empty result.
                    postData.AuthenticationToken = authenticationToken.Trim();
                    postData.ManagerKey = managerKey.Trim();
                    postData.FieldID = "1000157";
                    postData.ViewID = "1000011";
                    postData.FilterCompanyID = defaultcompanyID;
                    postData.SelectString = "";
                    // Doubling single quotes keeps the value inside the quoted literal: O'Brien
                    // becomes SRN = 'O''Brien'; a null SRN becomes SRN = ''.
                    postData.FilterString = "SRN = '" + (srnID ?? "").Replace("'", "''") + "'";
                    postData.SortString = "";
                    postData.IsDistinct = "false";
                    postData.PageNumber = "";
                    postData.PageSize = "50";
                    postData.UseArchiveData = "";
                    // Creating the api url in string
                    string uri = AppSetting.apiURL + "dms/Query";

                    var stringContent = new StringContent(JsonConvert.SerializeObject(postData));
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + infoObject.CookiesAuthenticationToken + "; SessionKey=" + infoObject.SessionKey + ";AWSELB=" + infoObject.AWSELB + "");
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(uri, stringContent);
                    // A non-success status raises nothing and leaves the empty result.
                    if (response.IsSuccessStatusCode)
                    {
                        string contents = await response.Content.ReadAsStringAsync();
                        siteReferenceObject = JsonConvert.DeserializeObject<StockPointListforNewSale>(contents);


                    }

                }


            }
            catch (System.Exception error)
            {


            }
            return siteReferenceObject;


        }
    }
}
