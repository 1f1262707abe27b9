/*
 * Sends one SetProperty request to the server's dms/apply endpoint, setting the CreateFrom
 * property of a purchase return requisition document identified by a guid, and returns the parsed
 * reply. Session cookies come from the last logged-in user held by ANLoginManager, so a login must
 * have happened before this is called. A non-success status or any exception returns the empty
 * object created at the start instead of raising an error.
 */
using System;
using System.Threading.Tasks;
using MelvoBex.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;
using System.Security.Cryptography;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        /// <summary>
        /// The authentication token, manager key and guid are trimmed, so a null in any of them
        /// throws inside the try and ends in the empty result.
        /// </summary>
        public async Task<SetPropertyStockPointList> SetPurchaseInvoiceNoValue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo users = ANLoginManager.getInstance().GetLastLoggedUser();

                var handler = new HttpClientHandler();
                // Cookie handling is turned off so the Cookie header added below is sent as
                // written rather than being replaced by the handler's own cookie container.
                handler.UseCookies = false;

                using (HttpClient client = new HttpClient(handler))
                {
                    // An ExpandoObject lets the request body be built field by field and
                    // serialized as a flat JSON object with these property names.
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "PurchaseRetRequisitionDocument";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000081";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "CreateFrom";
                    payload.PropertyStringValue = propertyStringValue;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";
                    string url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(payload);
                    StringContent stringcontentA = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + users.CookiesAuthenticationToken + "; SessionKey=" + users.SessionKey + ";AWSELB=" + users.AWSELB ?? "");
                    stringcontentA.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, stringcontentA);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Only a successful response replaces the empty default, with its fields
                        // filled from the JSON body.
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseString);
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
