/*
 * Posts a query for cancellation types to the API's dms/Query endpoint and returns the
 * deserialized response. The request body carries the caller's token, manager key and company
 * filter, and the Cookie header comes from the last logged-in user's stored session values. A
 * non-success status or any exception yields the empty default object instead of an error.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        /// <summary>
        /// A null token or key makes Trim throw inside the try, so the caller gets the empty
        /// default object rather than an exception.
        /// </summary>
        public async Task<SaleOrderListforNewPickList> GetCancellationTypeList(string authenticationToken, string managerKey, long companyID)
        {
            // This stays the return value unless a successful response is deserialized.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {
                UserInfo userinfoobj = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler aHandler = new HttpClientHandler();
                // Turning off handler-managed cookies lets the Cookie header added below be sent
                // as written.
                aHandler.UseCookies = false;
                using (var client = new HttpClient(aHandler))
                {
                    dynamic dataObject = new System.Dynamic.ExpandoObject();
                    dataObject.AuthenticationToken = authenticationToken.Trim();
                    dataObject.ManagerKey = managerKey.Trim();
                    dataObject.FieldID = "1000649";
                    dataObject.ViewID = "1000060";
                    dataObject.FilterCompanyID = companyID;
                    dataObject.SelectString = "";
                    dataObject.FilterString = "";
                    dataObject.SortString = "";
                    dataObject.IsDistinct = "false";
                    dataObject.PageNumber = "";
                    dataObject.PageSize = "50";
                    string url = AppSetting.apiURL + "dms/Query";

                    var json = JsonConvert.SerializeObject(dataObject);
                    var content = new StringContent(json);
                    // If no user is stored, reading its properties throws and the method falls
                    // back to the empty default object.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoobj.CookiesAuthenticationToken + "; SessionKey=" + userinfoobj.SessionKey + ";AWSELB=" + userinfoobj.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage uri = await client.PostAsync(url, content);

                    if (uri.IsSuccessStatusCode)
                    {
                        var contentData = await uri.Content.ReadAsStringAsync();
                        // A response body of the JSON literal null makes this return null rather
                        // than an empty object.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(contentData);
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
