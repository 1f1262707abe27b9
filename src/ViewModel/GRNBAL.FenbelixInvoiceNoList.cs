/*
 * Queries the API's "dms/Query" endpoint by HTTP POST for one company and returns the reply as a
 * StockPointListforNewSale. The method builds a JSON payload from the tokens and company ID and
 * adds session cookies taken from the last logged-in user. It parses the body only on a success
 * status. Any other status, or any exception, yields the object constructed at the start.
 */
using System;
using System.Dynamic;

using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelvoBex.Utils;
using MelvoBex.Models;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<StockPointListforNewSale> GetFenbelixInvoiceNoList(string authenticationToken, string managerKey, long companyID)
        {
            
            StockPointListforNewSale stockPointDataobject = new StockPointListforNewSale();
            try
            {
                var handler = new HttpClientHandler();
                // The Cookie header is added by hand below, and disabling the handler's cookie
                // handling lets that header be sent as written.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    var LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    
                    dynamic payload = new ExpandoObject();
                    // A null token or key makes Trim throw, and the catch then returns the default
                    // object.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();

                    payload.FieldID = "1000916";
                    payload.ViewID = "1000068";

                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    // For company 42 this gives the filter "CompanyID=42".
                    payload.FilterString = "CompanyID=" + companyID;
                    payload.SortString = "";  
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "50"; 
                     
                    string URL = CommonMethods.AppSetting.apiURL + "dms/Query";
                    var data = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(data);
                    // If no last-logged-in user is returned, reading its fields throws here, which
                    // also ends in the default result.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + LastLoggedUser.SessionKey + ";AWSELB=" + LastLoggedUser.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(URL, content);
                    if (response.IsSuccessStatusCode)
                    { 
                        var responsestring = await response.Content.ReadAsStringAsync();
                        // A body of "null" would make the result null instead of the default
                        // object.
                        stockPointDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responsestring);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            
            return stockPointDataobject;
        }

       
    } 

}
