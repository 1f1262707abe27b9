/*
 * Posts a JSON SetProperty action to the dms/apply endpoint to set the ReasonForDamage property of
 * one PurchaseInvoiceLine row, identified by its row Guid under a parent Guid. Credentials come
 * from the arguments and from the session values of the last logged-in user, and the reply is
 * deserialized into a SetPropertyStockPointList.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<SetPropertyStockPointList> SetValueforDamageReason(string authenticationToken, string managerKey, string propertyStringValue,string ParentGUid, string rowGuID)
        {
           // Returned as an empty instance when the call throws or the status is not successful.
           SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
         
            try
            {
                var handler = new HttpClientHandler();
                // Cookies are off so that the Cookie header added by hand below is what the
                // request carries.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    var user = Utils.ANLoginManager.getInstance().GetLastLoggedUser();

                    dynamic payload = new System.Dynamic.ExpandoObject();
                    // Trimming a null token, manager key or parent Guid throws; the catch below
                    // swallows it and returns the empty result.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();

                    payload.EntityType = "PurchaseInvoiceLine";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000011";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "ReasonForDamage";
              
                    // The property value and row Guid are sent as given, without trimming.
                    payload.PropertyStringValue = propertyStringValue;
                    payload.Guid = rowGuID;
                    payload.ParentGuid = ParentGUid.Trim();
                    payload.RelationName = "";

                    var APIURL = AppSetting.apiURL + "dms/apply";

                    var stringJson = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(stringJson);

                    // The session cookie joins the token, session key and load-balancer value of
                    // the stored user.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                
                    HttpResponseMessage responseMessage = await client.PostAsync(APIURL, content);
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var response = await responseMessage.Content.ReadAsStringAsync();
                  

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(response);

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
