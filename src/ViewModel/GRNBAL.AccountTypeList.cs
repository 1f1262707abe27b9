/*
 * Fetches the account-type list for one company by posting a JSON query to the dms/Query endpoint
 * and parsing the reply into an InvoiceTableList. The body combines the given token and key with
 * fixed field, view and paging values, and the session cookies come from the last logged-in user.
 */
using Android.App;
using Android.Content;
using Android.Net;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<InvoiceTableList> GetAccountTypeList(string authenticationToken, string managerKey, long companyID)
        {
            // Starts as an empty list, so callers still get an object when the request fails or
            // returns a non-success status.
            InvoiceTableList tablelistObject = new InvoiceTableList();
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // With cookie handling off, the Cookie header added below is sent as written.
                handler.UseCookies = false;
                using (HttpClient client = new HttpClient(handler))
                {
                    UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic data = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null token or key; the catch below absorbs it and the empty
                    // list is returned.
                    data.AuthenticationToken = authenticationToken.Trim();
                    data.ManagerKey = managerKey.Trim();
                    data.FieldID = "7413";
                    data.ViewID = "1000068";
                    data.FilterCompanyID = companyID;
                    data.SelectString = "";
                    // Limits rows to the given company, e.g. companyID 5 gives "CompanyID=5".
                    data.FilterString = "CompanyID=" +companyID +"";
                    data.SortString = "";
                    data.IsDistinct = "false";
                    data.PageNumber = "";
                    data.PageSize = "50";

                    string queryurl = AppSetting.apiURL + "dms/Query";
                    StringContent content = new StringContent(JsonConvert.SerializeObject(data));
                    // Appending "" turns a null AWSELB into empty text.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + (userInfo.AWSELB + ""));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(queryurl, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        tablelistObject = JsonConvert.DeserializeObject<InvoiceTableList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return tablelistObject;
        }
    }
}
