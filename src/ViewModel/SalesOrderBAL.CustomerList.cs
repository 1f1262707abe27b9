/*
 * Fetches up to 200 customer records for one DSM code and company from the server's dms/Query
 * endpoint. GetCustomerList builds a JSON query from app settings and its arguments, attaches
 * session cookies taken from the last logged-in user, posts the query and deserializes a
 * successful reply into StockPointListforNewSale. A failed status or any exception leaves the
 * freshly created empty result in place, and that empty result is returned.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetCustomerList(string authenticationToken, string managerKey, long filtercode, long companyID)
        {
            StockPointListforNewSale customerDataobject = new StockPointListforNewSale();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser(); // for getting CookiesAuthenticationToken,SessionKey and AWSELB on each api call to maintain the session from server
                HttpClientHandler clientHandler = new HttpClientHandler();
                // Automatic cookie handling is turned off so that the Cookie header added by hand
                // below is the one actually sent.
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic content = new System.Dynamic.ExpandoObject();
                    // A null token or key throws on Trim, and the catch below swallows it, so the
                    // call returns the empty result.
                    content.AuthenticationToken = authenticationToken.Trim(); content.ManagerKey = managerKey.Trim();
                    content.FieldID = CommonMethods.AppSetting.dsCustomerFieldID;
                    content.ViewID = CommonMethods.AppSetting.dsCustomerViewID;
                    content.FilterCompanyID = companyID;
                    content.SelectString = "";
                    // With filtercode 42 this produces the filter DSMID = 42.
                    content.FilterString = "DSMID = " + filtercode ?? "";
                    content.SortString = "";
                    content.IsDistinct = "false";
                    content.PageNumber = "";
                    content.PageSize = "200";
                    string url = CommonMethods.AppSetting.apiURL + "dms/Query";
                    // If no user is stored, reading its fields throws and the call returns the
                    // empty result.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken
                                                                                                          + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? ""); //consider as web browser's cookie.
                    var dataobject = new StringContent(JsonConvert.SerializeObject(content), System.Text.Encoding.UTF8, "application/json");
                    // Replaces the header set by the constructor, so the request is sent as
                    // application/json with no charset parameter.
                    dataobject.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, dataobject);
                    if (response.IsSuccessStatusCode)
                    {
                        string resultJson = await response.Content.ReadAsStringAsync();
                        customerDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(resultJson);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return customerDataobject;
        }
    }
}
