/*
 * Two server calls for sales orders, both made over the same path: read the last logged-in user's
 * session values, post a JSON body to the API with those values sent as a manual Cookie header,
 * and deserialize a successful response. One call removes an order line from its parent order, and
 * the other loads one sale order document by ID. Any failure or non-success status leaves the
 * method returning a default object instead of throwing.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// Posts a DeleteDependent action that targets the SaleOrderLine identified by guid under
        /// the parent parentGUID through the SaleOrderLines relation. It returns the server's reply
        /// as a SetPropertyStockPointList.
        /// </summary>
        public async Task<SetPropertyStockPointList> DeleteItemfromMaterialItemList(string authenticationToken, string managerKey, string guid,string parentGUID)
        {

            // Created up front so that callers get an empty instance, never null, when the request
            // throws or the server answers with an error status.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();

            try
            {
                 // Session cookie values come from the most recently logged-in user rather than
                 // from the parameters, so that user must be logged in before this call.
                 var LoggerUserData = ANLoginManager.getInstance().GetLastLoggedUser();

                 // UseCookies is false because HttpClientHandler ignores a manually added Cookie
                 // header while its own cookie container is enabled.
                 var httpClientHandler = new HttpClientHandler
                 {
                     UseCookies = false
                 };

                 using (var client = new HttpClient(httpClientHandler))
                 {
                     //populate the Post class with the parameters we want to send.
                     var post = new
                     {
                         AuthenticationToken = authenticationToken.Trim(),
                         ManagerKey = managerKey.Trim(),
                         EntityType = "SaleOrderLine",
                         EntityID = "0",
                         ActionType = "DeleteDependent",
                         Guid = guid.Trim(),
                         ParentGuid = parentGUID,
                         RelationName = "SaleOrderLines",
                     };

                     // The server reads the target line from Guid and ParentGuid; EntityID is
                     // always sent as "0".
                     string url = AppSetting.apiURL + "dms/apply";

                     //serialize the post object to a JSON string.
                     var jsonstring = JsonConvert.SerializeObject(post);

                     var content = new StringContent(jsonstring);

                     //set the HTTP content type to "application/json"
                     client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LoggerUserData.CookiesAuthenticationToken + "; SessionKey=" + LoggerUserData.SessionKey + ";AWSELB=" + LoggerUserData.AWSELB + "" ?? "");
                     content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                     // A non-success status skips deserialization and keeps the empty object.
                     HttpResponseMessage httpResponseMessage = await client.PostAsync(url, content);
                     if (httpResponseMessage.IsSuccessStatusCode)
                     {
                         string jsonString = await httpResponseMessage.Content.ReadAsStringAsync();

                         stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(jsonString);
                     }
                 }
            }
            catch (Exception ex)
            {
            }

            // Returns either the deserialized reply or the empty default.
            return stockPointDataobject;

        }

        /// <summary>
        /// Fetches a SaleOrderDocument by soID for the given company and stores it in the class
        /// member newSaleOrderObject as well as returning it.
        /// </summary>
        public async Task<NewSaleOrder> GetInformationBySalesOrderID(string authenticationToken, string managerKey, long companyID, string soID)
        {

            try
            {
                var LoggerUserData = ANLoginManager.getInstance().GetLastLoggedUser();

                // The member is reset only after the user lookup, so an exception in that lookup
                // returns whatever the member held before.
                newSaleOrderObject = new NewSaleOrder();

                var httpClientHandler = new HttpClientHandler
                {
                    UseCookies = false
                };

                using (var client = new HttpClient(httpClientHandler))
                {
                    //populate the Post class with the parameters we want to send.
                    var post = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        EntityType = "SaleOrderDocument",
                        EntityID = soID,
                        CompanyID = companyID,
                        EntityViewID = "1000034",
                    };

                    // The same authentication and cookie scheme is used, but this call goes to the
                    // Update endpoint with a fixed entity view ID.
                    string url = AppSetting.apiURL + "Dms/Update";

                    //serialize the post object to a JSON string.
                    var jsonstring = JsonConvert.SerializeObject(post);

                    var content = new StringContent(jsonstring);

                    //set the HTTP content type to "application/json"
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LoggerUserData.CookiesAuthenticationToken + "; SessionKey=" + LoggerUserData.SessionKey + ";AWSELB=" + LoggerUserData.AWSELB + "" ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage httpResponseMessage = await client.PostAsync(url, content);
                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        string jsonString = await httpResponseMessage.Content.ReadAsStringAsync();

                        // Overwrites the shared member, so other members of this partial class see
                        // the latest loaded order.
                        newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(jsonString);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Returns the shared member, which is an empty NewSaleOrder after a failed request.
            return newSaleOrderObject;


        }
    }
}
