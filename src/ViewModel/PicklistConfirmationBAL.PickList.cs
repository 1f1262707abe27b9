/*
 * Fetches a SaleOrderListforNewPickList by posting a JSON query to the dms/Query endpoint. The
 * caller's token, manager key and company ID go in the body, and the session cookies of the last
 * logged-in user go in a header. A successful reply is deserialized and returned; otherwise the
 * caller gets an empty object.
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
    public partial class PicklistConfirmationBAL
    {

        public async Task<SaleOrderListforNewPickList> GetPickList(string authenticationToken, string managerKey, long companyID)
        {
            // This default instance is what the caller receives when the status code is not a
            // success or an exception is thrown.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();

            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler handler = new HttpClientHandler();
                // Cookie handling is off so that the Cookie header added by hand below is sent as
                // written.
                handler.UseCookies = false;
                using (HttpClient client = new HttpClient(handler))
                {
                    // Json.NET writes an ExpandoObject as a plain JSON object whose keys are the
                    // property names set below.
                    dynamic queryParameters = new System.Dynamic.ExpandoObject();

                    queryParameters.AuthenticationToken = authenticationToken.Trim();
                    queryParameters.ManagerKey = managerKey.Trim();
                    queryParameters.FieldID = "1001690";
                    queryParameters.ViewID = "1000060";
                    queryParameters.FilterCompanyID = companyID;
                    queryParameters.SelectString = "";
                    queryParameters.FilterString = "";
                    queryParameters.SortString = "";
                    queryParameters.IsDistinct = "false";
                    queryParameters.PageNumber = "";
                    // Results are asked for in pages of 50, with an empty page number.
                    queryParameters.PageSize = "50";

                    string uri = AppSetting.apiURL + "dms/Query";

                    string jsonResult = JsonConvert.SerializeObject(queryParameters);
                    var messageContent = new StringContent(jsonResult);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");

                    // StringContent would otherwise be sent as text/plain, so the type is set to
                    // JSON.
                    messageContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(uri, messageContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonfiltersinfo = await response.Content.ReadAsStringAsync();
                        // A body of literal null would make this null rather than the default
                        // instance.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(jsonfiltersinfo);

                    }
                }
            }
            catch (Exception ex)
            {
            }

            return picklistDataobject;
        }
    }
}
