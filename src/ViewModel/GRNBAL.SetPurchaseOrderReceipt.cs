/*
 * Sends one SetProperty action for a purchase invoice document to the server's dms/apply endpoint
 * and turns the JSON reply into a SetPropertyStockPointList. The request body is built from the
 * caller's token, manager key, property value and guid. The session cookies come from the last
 * logged-in user.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using MelvoBex.Utils;
using MelvoBex.Models;
using MelvoBex.CommonMethods;
using System;
using System.Threading.Tasks;
using MelvoBex.Fragments;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {

        public async Task<SetPropertyStockPointList> SetPurchaseOrderReceiptValue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {

            // Created before the try, so this default object is what comes back when the call
            // throws or the status is not a success.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                // Cookies are turned off in the handler so that the hand-built Cookie header below
                // is the one that gets sent.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    var loggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
 
                    // ExpandoObject serializes to a JSON object whose keys are the member names
                    // assigned below.
                    dynamic request = new ExpandoObject();
                    // Trim throws on a null token, manager key or guid, and the catch then returns
                    // the default object.
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "PurchaseInvoiceDocument";
                    request.EntityID = "";
                    request.EntityViewID = "1000068";
                    request.ActionType = "SetProperty";
                    request.PropertyName = "FenbelixCreateFrom";
                    request.PropertyStringValue = propertyStringValue;
                    request.Guid = guid.Trim();
                    request.ParentGuid = "";
                    request.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";

                    var data = JsonConvert.SerializeObject(request);
                    var content = new StringContent(data);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggedUser.CookiesAuthenticationToken + "; SessionKey=" + loggedUser.SessionKey + ";AWSELB=" + loggedUser.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {

                        var responseString = await response.Content.ReadAsStringAsync();
                        // Only a success status reaches deserialization, and any other reply
                        // leaves the default object unchanged.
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
