/*
 * Fetches a page of return-reason records for one company by posting a JSON query to the dms/Query
 * endpoint. It authenticates with the passed token and manager key in the body and with session
 * cookies from the last logged-in user, then deserializes the reply into a DispatchList.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {
        public async System.Threading.Tasks.Task<DispatchList> GetReturnReasonList(string authenticationToken, string managerKey, long companyID)
        {
            // This empty object is what the caller gets back when the status is not successful or
            // when any step throws, because the catch below discards the exception.
            DispatchList dispatchlistObject = new DispatchList();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Cookies are turned off in the handler so that the Cookie header set by hand
                // below is sent as written rather than replaced by a cookie container.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    // Trim throws on a null token or key; that exception is caught below and the
                    // empty list is returned.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "1001679";
                    payload.ViewID = "1000044";             
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Only one page of up to 50 rows is asked for, with PageNumber left empty.
                    payload.PageSize = "50";
                    string url = AppSetting.apiURL + "dms/Query";
                    dynamic JsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
                    StringContent stringContent = new StringContent(JsonObject);
                    // The cookie values come from the user fetched at the start, so without a
                    // stored login this line throws and the empty list is returned.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB + "" ?? "");
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, stringContent);
                    if (response.IsSuccessStatusCode)
                    {
                        string ResponseString;
                        var result = await response.Content.ReadAsStringAsync();
                        ResponseString = result;
                        dispatchlistObject = JsonConvert.DeserializeObject<DispatchList>(ResponseString);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return dispatchlistObject;
        }
    }
}
