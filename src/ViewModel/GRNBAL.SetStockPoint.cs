/*
 * Builds a JSON SetProperty request that sets BranchID on a PurchaseInvoiceDocument. It posts the
 * request to the dms/apply endpoint with the last logged user's session cookies and returns the
 * deserialized reply.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Net;
using System.Net.Http;
using MelvoBex.Utils;


namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {

        /// <summary>
        /// Sends one SetProperty action for the stock point (BranchID) and returns the parsed
        /// reply. The returned object is never null from a failed call: any exception or
        /// non-success status yields a new empty SetPropertyStockPointList.
        /// </summary>
        public async Task<SetPropertyStockPointList> SetStockPointValue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Created up front so the final return has a value whether the request throws or gets
            // a non-success status.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();

            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // Cookie handling is turned off in the handler so the Cookie header added by hand
                // below is the one sent.
                handler.UseCookies = false;

                using (var client = new HttpClient(handler))
                {
                    // Session values for the Cookie header come from the last logged user, while
                    // the token and key in the body come from the parameters.
                    var loggedUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic jsonContent = new System.Dynamic.ExpandoObject();
                    // Trim is called on authenticationToken, managerKey and guid, so a null in any
                    // of them throws and the empty object is returned. propertyStringValue is sent
                    // untrimmed.
                    jsonContent.AuthenticationToken = authenticationToken.Trim();
                    jsonContent.ManagerKey = managerKey.Trim();
                    jsonContent.EntityType = "PurchaseInvoiceDocument";
                    jsonContent.EntityID = "";
                    jsonContent.EntityViewID = "1000068";
                    jsonContent.ActionType = "SetProperty";
                    jsonContent.PropertyName = "BranchID";
                    jsonContent.PropertyStringValue = propertyStringValue;
                    jsonContent.Guid = guid.Trim();
                    jsonContent.ParentGuid = "";
                    jsonContent.RelationName = "";

                    String Url = AppSetting.apiURL + "dms/apply";
                    dynamic content = JsonConvert.SerializeObject(jsonContent);
                    var stringContent = new StringContent(content);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUserInfo.CookiesAuthenticationToken + "; SessionKey=" + loggedUserInfo.SessionKey + ";AWSELB=" + loggedUserInfo.AWSELB ?? "");
                    

                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(Url, stringContent);
                    // Only a success status replaces the empty object: the body is read as text
                    // and deserialized into SetPropertyStockPointList.
                    if (response.IsSuccessStatusCode)
                    {
                        var results = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(results);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return stockPointDataobject;
        }
       
    }
}
