/*
 * Fetches one page of stock points for a company and customer by posting a JSON query to the
 * dms/Query endpoint, sending the last logged-in user's session values as cookies. The result
 * starts as a new object and is replaced only when the response status is successful.
 */
using System;
using System.Net;
using System.Net.Http;
using MelvoBex.Utils;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;
using System.Dynamic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        #region Query Methods
        //Get Site Reference Number Request
        public async Task<StockPointListforNewSale> GetSiteReferenceNumberList(string authenticationToken, string managerKey, long companyID, long customerID, long defaultcompanyID)
        {                       
            // This default-constructed object is returned as is when the call throws or the server
            // answers with a non-success status.
            StockPointListforNewSale siteReferenceObject = new StockPointListforNewSale();
            try
            {
                // If no user comes back here, building the cookie header throws, and the catch
                // returns the default object.
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is off, so the Cookie header added by hand below is
                // the one sent.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic objRoot = new ExpandoObject();
                    objRoot.AuthenticationToken = authenticationToken.Trim();
                    objRoot.ManagerKey = managerKey.Trim();
                    objRoot.FieldID = AppSetting.SRNFieldID;
                    objRoot.ViewID = AppSetting.SRNViewID;
                    objRoot.FilterCompanyID = defaultcompanyID;
                    objRoot.SelectString = "";
                    // For example, companyID 5 and customerID 12 give "CompanyID=5 And
                    // CustomerID=12".
                    objRoot.FilterString = "CompanyID=" + companyID + " And CustomerID=" + customerID + "" ?? "";
                    objRoot.SortString = "";
                    objRoot.IsDistinct =  "false";
                    objRoot.PageNumber = "";
                    // At most 50 rows are requested, and PageNumber is left empty.
                    objRoot.PageSize = "50";
                    var requestUrl = AppSetting.apiURL + "dms/Query";
                    var jSerialize = JsonConvert.SerializeObject(objRoot);
                    var httpContent = new StringContent(jSerialize);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; " +
                   "SessionKey=" + userInfo.SessionKey + ";" +
                   "AWSELB=" + userInfo.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(requestUrl, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        // The response body is expected to match StockPointListforNewSale's JSON
                        // shape.
                        siteReferenceObject = JsonConvert.DeserializeObject<StockPointListforNewSale>(content);
                    }

                }
            }
            catch (Exception e)
            {
            }
            return siteReferenceObject;
        }
        #endregion Query Methods
    }
}
