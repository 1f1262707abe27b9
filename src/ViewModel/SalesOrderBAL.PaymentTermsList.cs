/*
 * Fetches payment terms for one company by posting a JSON query to the dms/Query endpoint and
 * deserializing the reply into a StockPointListforNewSale. Session cookie values from the last
 * logged-in user are sent in a hand-built Cookie header. A non-success status or any exception
 * leaves the newly constructed default object as the result.
 */
namespace MelvoBex.ViewModel
{
    using Android.Widget;
    using MelvoBex.CommonMethods;
    using MelvoBex.Models;
    using MelvoBex.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetPaymentTermsList(string authenticationToken, string managerKey, long companyID)
        {
            // This default object is what gets returned when the request fails or throws.
            StockPointListforNewSale paymentTermsobject = new StockPointListforNewSale();
            try
            {

                UserInfo LoggedUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Automatic cookie handling is off, so the Cookie header added below supplies the
                // session values.
                using (HttpClientHandler aHandler = new HttpClientHandler() { UseCookies = false })
                using (HttpClient client = new HttpClient(aHandler))
                {

                    dynamic payload = new System.Dynamic.ExpandoObject();

                    // A null token or key throws here, and the catch then returns the default
                    // object.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = AppSetting.paymentTermsFieldID;
                    payload.ViewID = AppSetting.paymentTermsViewID;
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Flags and paging values go as strings; blank strings leave select, filter,
                    // sort and page number empty, and 50 rows are requested.
                    payload.PageSize = "50";

                    string url = AppSetting.apiURL + "dms/Query";
                    var content = new StringContent(JsonConvert.SerializeObject(payload), System.Text.Encoding.UTF8, "application/json");

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LoggedUserInfo.CookiesAuthenticationToken + "; SessionKey=" + LoggedUserInfo.SessionKey + ";AWSELB=" + LoggedUserInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);

                    // The body is only parsed on a success status; otherwise the default object is
                    // returned.
                    if (response.IsSuccessStatusCode)
                    {
                        string resposeData = await response.Content.ReadAsStringAsync();
                        paymentTermsobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(resposeData);
                    }

                }
            }
            catch (Exception e)
            {
            }
            return paymentTermsobject;
        }
    }
}
