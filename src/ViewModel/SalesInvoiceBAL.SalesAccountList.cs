/*
 * Posts a query to the configured API's dms/Query endpoint and returns the response deserialized
 * as a DispatchList. The caller's token and manager key go trimmed in a JSON body, while the last
 * logged-in user's cookie token, session key and AWSELB value go in a Cookie header. On a
 * non-success status or any exception, the freshly constructed empty DispatchList is returned
 * instead.
 */
using System;
using System.Dynamic;
using Android.Content.Res;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net;
using Android.Provider;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        public async Task<DispatchList> GetSalesAccountList(string authenticationToken, string managerKey, long companyID)
        {
            DispatchList dispatchlistObject = new DispatchList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                // Cookies are off so the handler does not replace the Cookie header built by hand
                // below with its own cookie container.
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic queryObject = new ExpandoObject();
                    // A null token or key throws here, which the catch absorbs, so the caller gets
                    // the empty list.
                    queryObject.AuthenticationToken = authenticationToken.Trim();
                    queryObject.ManagerKey = managerKey.Trim();
                    queryObject.FieldID = "7092";
                    queryObject.ViewID = "1000038";
                    queryObject.FilterCompanyID = companyID;
                    queryObject.SelectString = "";
                    queryObject.FilterString = "";
                    queryObject.SortString = "";
                    queryObject.IsDistinct = "false";
                    queryObject.PageNumber = "";
                    queryObject.PageSize = "50";

                    string uri = AppSetting.apiURL + "dms/Query";

                    string requestJson = JsonConvert.SerializeObject(queryObject);
                    var content = new StringContent(requestJson);

                    // A missing AWSELB value is sent as an empty string; a null user throws and is
                    // absorbed by the catch.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + (userInfo.AWSELB ?? ""));
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        dispatchlistObject = JsonConvert.DeserializeObject<DispatchList>(json);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Callers cannot tell a failed request from an empty result by the return value alone.
            return dispatchlistObject;
        }
    }
}
