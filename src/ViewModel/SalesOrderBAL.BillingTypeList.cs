/*
 * Fetches a company's billing type list by posting a query to the remote service's dms/Query
 * endpoint and returns the deserialized result. The caller's credentials go in the JSON body, and
 * the last logged-in user's session values go in a Cookie header. If anything fails, the caller
 * gets an empty object instead.
 */
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetBillingTypeList(string authenticationToken, string managerKey, long companyID)
        {
            // Created up front so an empty, non-null object is returned when the call throws or
            // gets a non-success status.
            StockPointListforNewSale billingTypeobject = new StockPointListforNewSale();
            try
            {
                UserInfo result = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off so the Cookie header added by hand below is sent
                // as written, not replaced by the handler's cookie container.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    // Fields set on an ExpandoObject are serialized under exactly these names;
                    // empty strings are sent for selection, filtering, sorting and page number,
                    // and the page size is 50.
                    dynamic request = new ExpandoObject();
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.FieldID = AppSetting.billingTypeFieldID;
                    request.ViewID = AppSetting.billingTypeViewID;
                    request.FilterCompanyID = companyID;
                    request.SelectString = "";
                    request.FilterString = "";
                    request.SortString = "";
                    request.IsDistinct = "false";
                    request.PageNumber = "";
                    request.PageSize = "50";
                    var posturl = AppSetting.apiURL + @"dms/Query";
                    var content = new StringContent(JsonConvert.SerializeObject(request));
                    // Session values come from the last logged-in user, not from this method's
                    // parameters.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + result.CookiesAuthenticationToken + "; SessionKey=" + result.SessionKey + ";AWSELB=" + result.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(posturl, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        // If this throws on a body it cannot parse, the assignment never happens,
                        // so the empty object from earlier is returned.
                        billingTypeobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(responseContent);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return billingTypeobject;
        }
    }
}
