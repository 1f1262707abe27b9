/*
 * Fetches one page of purchase return records by posting a JSON query to the dms/Query endpoint
 * and deserializing the reply into a SalesOrderList. The caller's token and manager key go in the
 * JSON body, while the last logged-in user's cookie token, SessionKey and AWSELB values go in a
 * hand-built Cookie header. The result is stored in the tableObject field, which each call
 * replaces and then returns.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;


namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        #region Declare Variables
        /// <summary>
        /// Holds the last result; each call replaces it, so it is shared between calls on the same
        /// instance.
        /// </summary>
        public SalesOrderList tableObject;
        public NewSaleOrder newSaleOrderObject;
        #endregion
        #region Get Purchase Return data list
        public async Task<SalesOrderList> GetPurchaseReturnList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                UserInfo newUserObj = ANLoginManager.getInstance().GetLastLoggedUser();
                // Starts from an empty list so a failed request after this point returns empty
                // rather than the previous page.
                tableObject = new SalesOrderList();

                // Turning off handler cookies lets the manually added Cookie header below be the
                // one sent.
                using (var httpClient = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    dynamic queryListJsonObj = new ExpandoObject();
                    // A null token or key throws here, and the catch below then returns the empty
                    // list.
                    queryListJsonObj.AuthenticationToken = authenticationToken.Trim();
                    queryListJsonObj.ManagerKey = managerKey.Trim();
                    queryListJsonObj.FieldID = "";
                    queryListJsonObj.ViewID = "1000082";
                    queryListJsonObj.FilterCompanyID = companyID;
                    queryListJsonObj.SelectString = "";
                    queryListJsonObj.FilterString = "";
                    queryListJsonObj.SortString = "";
                    queryListJsonObj.IsDistinct = "false";
                    queryListJsonObj.PageNumber = currentPageNo;
                    // Pages are 50 rows, so currentPageNo selects which block of 50 is returned.
                    queryListJsonObj.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";
                    var receivePurchaseReturnListRequest = JsonConvert.SerializeObject(queryListJsonObj);
                    StringContent content = new StringContent(receivePurchaseReturnListRequest);

                    httpClient.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + newUserObj.CookiesAuthenticationToken + "; SessionKey=" + newUserObj.SessionKey + ";AWSELB=" + newUserObj.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage messge = await httpClient.PostAsync(url, content);

                    if (messge.IsSuccessStatusCode)
                    {
                        var response = await messge.Content.ReadAsStringAsync();
                        tableObject = JsonConvert.DeserializeObject<SalesOrderList>(response);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // After an exception, whatever tableObject last held is returned.
            return tableObject;
        }
        #endregion
    }
}
