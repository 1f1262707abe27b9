/*
 * Fetches a company's material list by posting a JSON query to the service's dms/Query endpoint
 * and deserializing the reply into a StockPointListforNewSale. The request body carries the
 * caller's token, manager key and company filter. The session cookies come from the last logged-in
 * user held by ANLoginManager. A failed status or any exception leaves the empty object created at
 * the start as the result.
 */
using System;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetMaterialList(string authenticationToken, string managerKey, long companyID)
        {
            
            // Default result, returned unchanged when the request fails or throws.
            StockPointListforNewSale materialListDataobject = new StockPointListforNewSale();

            try
            {
                // A null user here would throw at the cookie header and end in the catch.
                UserInfo User_obj = ANLoginManager.getInstance().GetLastLoggedUser();

                // With UseCookies off, the handler does not manage cookies, so the hand-built
                // Cookie header below is sent as written.
                var handler = new HttpClientHandler()
                {
                    UseCookies =false
                    
                };
                using (var client = new HttpClient(handler))
                {
                    // Json.NET serializes the ExpandoObject as a JSON object with these property
                    // names. Every value is a string except FilterCompanyID, which stays a number.
                    dynamic MaterialListRequestObject = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null token or key, and the catch absorbs it.
                    MaterialListRequestObject.AuthenticationToken = authenticationToken.Trim();
                    MaterialListRequestObject.ManagerKey = managerKey.Trim();
                    MaterialListRequestObject.FieldID = "1001028";
                    MaterialListRequestObject.ViewID = "1000011";
                    MaterialListRequestObject.FilterCompanyID = companyID;
                    MaterialListRequestObject.SelectString = "";
                    MaterialListRequestObject.FilterString = "";
                    MaterialListRequestObject.SortString = "";
                    MaterialListRequestObject.IsDistinct = "false";
                    MaterialListRequestObject.PageNumber = "";
                    MaterialListRequestObject.PageSize = "50";

                    var materialObject = JsonConvert.SerializeObject(MaterialListRequestObject);

                    string serviceURL = (AppSetting.apiURL + "dms/Query");

                    StringContent sendData = new StringContent(materialObject);

                    // With tokens "abc" and "k1" and no AWSELB, this builds
                    // "AuthenticationToken=abc; SessionKey=k1;AWSELB=".
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + User_obj.CookiesAuthenticationToken + "; SessionKey=" + User_obj.SessionKey
                                                      + ";AWSELB=" + (User_obj.AWSELB ?? ""));

                    sendData.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(serviceURL, sendData);
                    
                    // The body is read and parsed only for 2xx statuses.
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();

                        materialListDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(jsonResult);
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
