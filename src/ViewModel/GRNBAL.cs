/*
 * Fetches one page of sales-order rows for a company from the server's dms/Query endpoint and
 * returns them as a SalesOrderList. GetGRNOrderList builds a JSON query body, attaches session
 * cookies taken from the last logged-in user, and stores the parsed reply in the shared
 * tableObject field, which it also returns.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
	{
        /// <summary>
        /// Holds the result of the latest GetGRNOrderList call and is reset to an empty list near
        /// the start of each call.
        /// </summary>
        public SalesOrderList tableObject;
        public NewSaleOrder newSaleOrderObject;

        public async Task<SalesOrderList> GetGRNOrderList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                UserInfo currentUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Reset before the request, so a non-success status or a later exception returns
                // an empty list rather than the previous page.
                tableObject = new SalesOrderList();
                // Cookies are off on the handler so the Cookie header added below is sent as
                // written.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    dynamic model = new System.Dynamic.ExpandoObject();
                    model.AuthenticationToken = authenticationToken.Trim();
                    model.ManagerKey = managerKey.Trim();
                    model.FieldID = "";
                    model.ViewID = "1000064";
                    model.FilterCompanyID = companyID;
                    model.SelectString = "";
                    model.FilterString = "";
                    model.SortString = "";
                    model.IsDistinct = "false";
                    model.PageNumber = currentPageNo;
                    model.PageSize = "50";

                    string url = AppSetting.apiURL + "dms/Query";
                    var myContent = JsonConvert.SerializeObject(model);
                    var httpContent = new StringContent(myContent);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + currentUser.CookiesAuthenticationToken + "; SessionKey=" + currentUser.SessionKey + ";AWSELB=" + currentUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var serverResponse = await response.Content.ReadAsStringAsync();
                        tableObject = JsonConvert.DeserializeObject<SalesOrderList>(serverResponse);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Reached on success, on a non-success status and after a caught exception alike, so
            // the caller always gets tableObject.
            return tableObject;
        }
    }
}
