/*
 * Posts a query for one company to the server's dms/Query endpoint and returns the reply
 * deserialized as SaleOrderListforNewPickList. The one async method builds a JSON body from the
 * caller's token and manager key, then adds a Cookie header built from the last logged-in user's
 * stored session values. It posts the body and parses the response. If the status is not a
 * success, or any step throws, the caller gets the freshly constructed default object and no
 * error.
 */
using System;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using System.Threading.Tasks;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {

        public async Task<SaleOrderListforNewPickList> GetPickedbyList(string authenticationToken, string managerKey, long companyID)
        {
            // This default is what is returned when the request fails or throws.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            string responseJSONStr = "";
            try
            {
                //get login credential and authentication
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                //Create client and call web API
                var clientHandler = new HttpClientHandler { UseCookies = false };
                // The handler has cookies turned off, so the Cookie header set by hand below is
                // what goes out.
                using (var clientGD = new HttpClient(clientHandler))
                {
                    dynamic postBody = new System.Dynamic.ExpandoObject();
                    // A null token or key throws here, and the catch below turns that into the
                    // default result.
                    postBody.AuthenticationToken = authenticationToken.Trim();
                    postBody.ManagerKey = managerKey.Trim();
                    postBody.FieldID = "355635";
                    postBody.ViewID = "10006473";
                    postBody.FilterCompanyID = companyID;
                    postBody.SelectString = "";
                    postBody.FilterString = "";
                    postBody.SortString = "";
                    postBody.IsDistinct = "false";
                    postBody.PageNumber = "";
                    postBody.PageSize = "50";

                    var webAddress = AppSetting.apiURL + "dms/Query";

                    var jsonstr = JsonConvert.SerializeObject(postBody);
                    var jsonstringcontent = new StringContent(jsonstr);

                    clientGD.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    jsonstringcontent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await clientGD.PostAsync(webAddress, jsonstringcontent);
                    // On a non-success status the body is not read.
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        responseJSONStr = jsonString;
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(responseJSONStr);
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
