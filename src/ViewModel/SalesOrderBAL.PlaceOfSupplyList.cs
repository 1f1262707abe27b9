/*
 * Fetches place-of-supply (stock point) records for one company by posting a JSON query to the
 * server's "dms/Query" endpoint and parsing the reply into StockPointListforNewSale. The request
 * carries the tokens both in the JSON body and as session cookies taken from the last logged-in
 * user. If anything fails, the caller gets the freshly constructed object back instead of an
 * exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    
    public partial class SalesOrderBAL
    {

        public async Task<StockPointListforNewSale> GetPlaceofSupplyList(string authenticationToken, string managerKey, long companyID)
        {
            // Returned unchanged when the request throws or the status is unsuccessful.
            StockPointListforNewSale PlaceofSupplyobject = new StockPointListforNewSale();
            try
            {



                UserInfo objUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off on the handler, so the Cookie header added below
                // is sent exactly as it is built.
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {

                    // The ExpandoObject serializes to a JSON object whose property names are the
                    // members set on it here.
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = AppSetting.psFieldID;
                    payload.ViewID = AppSetting.psViewID;
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";

                    payload.PageNumber = "";
                    // The page number is left blank and the page size is fixed at 50 rows.
                    payload.PageSize = "50";



                    string url = AppSetting.apiURL + "dms/Query";
                    // If GetLastLoggedUser returns null, this line throws, and the catch then
                    // returns the default object.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUserInfo.CookiesAuthenticationToken + "; SessionKey=" + objUserInfo.SessionKey + ";AWSELB=" + objUserInfo.AWSELB);

                    HttpContent httpContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(payload));
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var textResult = await response.Content.ReadAsStringAsync();
                        // The default object is replaced by the parsed body only when the status
                        // code indicates success.
                        PlaceofSupplyobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(textResult);
                    }


                }

            }
            catch (Exception ex)
            {

            }
            return PlaceofSupplyobject;
            
        }
    }
   
}
