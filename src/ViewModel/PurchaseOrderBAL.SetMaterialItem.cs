/*
 * Sends one "SetProperty" request to the server's dms/apply endpoint, setting the ItemID property
 * of a purchase order line identified by a row GUID under a parent GUID. The request body is built
 * as a dynamic object, serialized to JSON and posted with the last logged-in user's cookies added
 * by hand. A successful JSON reply is deserialized into a SetPropertyStockPointList and returned.
 */
using Android.Text.Format;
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
    public partial class PurchaseOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetValueforMaterialItem(string authenticationToken, string managerKey, string propertyStringValue, string guid, string rowGUID)
        {

            // This default-constructed object is returned as is when the status code is not a
            // success or any step throws, such as Trim on a null argument, since the catch ignores
            // the exception.
            SetPropertyStockPointList materialitemObject = new SetPropertyStockPointList();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // With cookie handling off, the handler sends the Cookie header added below as
                // written instead of filling it from its own cookie container.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {

                    // An ExpandoObject serializes to a JSON object whose keys are the property
                    // names assigned here.
                    dynamic request = new ExpandoObject();
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "PurchaseOrderLine";
                    request.EntityID = "";
                    request.EntityViewID = "1000011";
                    request.ActionType = "SetProperty";
                    request.PropertyName = "ItemID";
                    request.PropertyStringValue = propertyStringValue;
                    // The row GUID names the order line being changed, and guid names the purchase
                    // order it belongs to.
                    request.Guid = rowGUID.Trim();
                    request.ParentGuid = guid.Trim();
                    request.RelationName = "PurchaseOrderLines";



                    string url = AppSetting.apiURL + "dms/apply";

                    dynamic requestObject = JsonConvert.SerializeObject(request);
                    var content = new StringContent(requestObject);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();

                        materialitemObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);

                    }
                }


            }
            catch (Exception ex)
            {
            }


            return materialitemObject;
        }

    }
}
