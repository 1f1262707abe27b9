/*
 * Fetches a company's stock point list by posting a JSON query to the API's dms/Query endpoint and
 * deserializing the reply into a StockPointListforNewSale. Session cookies come from the last
 * logged-in user held by ANLoginManager, so a login must already have happened. A non-success
 * status or any exception leaves the newly constructed empty result to be returned.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetStockPointList(string authenticationToken, string managerKey, Int64 companyID)
        {
            // Created up front so callers get an object back even when the request fails or
            // throws.
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo loginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                 // Turning off handler cookies lets the hand-built Cookie header below be sent as
                 // written.
                 var httpClientHandler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                 using (var client = new HttpClient(httpClientHandler))
                 {
                     // Json.NET serializes the ExpandoObject as a plain JSON object whose keys are
                     // these property names.
                     dynamic objQuery = new System.Dynamic.ExpandoObject();
                     objQuery.AuthenticationToken = authenticationToken.Trim();
                     objQuery.ManagerKey = managerKey.Trim();
                     objQuery.FieldID = AppSetting.dsStockPointFieldID;
                     objQuery.ViewID = AppSetting.dsStockPointViewID;
                     objQuery.FilterCompanyID = companyID;
                     objQuery.SelectString = "";
                     objQuery.FilterString = "";
                     objQuery.SortString = "";
                     objQuery.IsDistinct = "false";
                     objQuery.PageNumber = "";
                     // One request of page size 50 with no page number is sent, and no further
                     // pages are fetched.
                     objQuery.PageSize = "50";

                     var url = AppSetting.apiURL + "dms/Query";
                     client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginUser.CookiesAuthenticationToken + "; SessionKey=" + loginUser.SessionKey + ";AWSELB=" + loginUser.AWSELB ?? ""); 
                     var content = new StringContent(JsonConvert.SerializeObject(objQuery));
                     // StringContent defaults to text/plain, so the JSON media type is set
                     // explicitly.
                     content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                     var response = await client.PostAsync(url, content);
                     if (response.IsSuccessStatusCode)
                     {
                         string result = await response.Content.ReadAsStringAsync();

                         stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(result);
                     }
                 }
            }
            catch (Exception ex)
            {
            }
            // A null token or user throws inside the try and falls through to this return.
            return stockPointDataobject;
        }   
    }
}
