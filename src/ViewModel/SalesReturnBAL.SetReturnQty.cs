/*
 * Sends a single property update, the Qty of a sale return requisition line, to the server's
 * dms/apply endpoint and returns the parsed reply. The method builds a JSON body from its
 * arguments and fixed entity, view and relation values. It authenticates with cookies taken from
 * the last logged-in user, posts the body and deserializes the response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
   public partial class SalesReturnBAL
    {
        /// <summary>
        /// Method to set value for qty
        /// </summary>
        /// <param name="authenticationToken">token value</param>
        /// <param name="managerKey">manager key </param>
        /// <param name="propertyStringValue">string value</param>
        /// <param name="ParentGUid">parent guid</param>
        /// <param name="Guid">sales requisitionLine id</param>
        public async Task<SetPropertyDispatch> SetValueforSalesRetunQTY (string authenticationToken, string managerKey, string propertyStringValue,string ParentGUid, string Guid)
        {
         
            // This empty object is what the caller gets back when the status code is not a success
            // or any exception is thrown, since the catch block leaves it unchanged.
            SetPropertyDispatch qtyObject = new SetPropertyDispatch();

            try
            {

                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();

                

                // Turning off cookie handling lets the Cookie header added below go out as written
                // rather than being managed by a cookie container.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {

                    dynamic json = new System.Dynamic.ExpandoObject();

                    // Trim on a null argument throws here, which also ends in the empty result.
                    json.AuthenticationToken = authenticationToken.Trim();
                    json.ManagerKey = managerKey.Trim();
                    json.EntityType = "SaleReturnRequisitionLine";//EntityName

                    json.EntityID = "";
                    json.EntityViewID = "1000044"; //ViewID
                    json.ActionType = "SetProperty"; //ActionType SetProperty
                    json.PropertyName = "Qty";// FiledName
                    // The quantity text is sent exactly as given, unlike the trimmed identifiers.
                    json.PropertyStringValue = propertyStringValue;
                    json.Guid = Guid.Trim();
                    json.ParentGuid = ParentGUid.Trim();
                    json.RelationName = "SaleRequisitionLines"; //RelationName

                    string saveViewURI = AppSetting.apiURL + @"dms/apply";


                    var content = new StringContent(JsonConvert.SerializeObject(json));
                    client.DefaultRequestHeaders.Add("Cookie",
                        "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey +
                        ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(saveViewURI, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var apiResponse = await response.Content.ReadAsStringAsync();

                        // On success the deserialized reply replaces the default object.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(apiResponse);
                    }
                }

            }
            catch (Exception ex)
            {

            }

            return qtyObject;
        }
    }
}
