/*
 * Sets the ConsiderGenericMaterial property on one sales order line, found by its row and parent
 * GUIDs, by posting to the server's "dms/apply" endpoint, and returns the parsed reply. The
 * request body is a dynamic object serialized to JSON. The last logged-in user's session values go
 * out in a Cookie header built by hand.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using System.Dynamic;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyIsGeneric(string authenticationToken, string managerKey,string parentGUID,string rowGUID,bool istrue)
        {
            // Created first so the caller gets an empty object when the status is not a success or
            // any step throws.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();
            try
            {
                // Its token, session key and load-balancer value are joined into the Cookie header
                // below.
                var lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are off on the handler, so the hand-built Cookie header is sent as
                // written and not replaced from a cookie container.
                using (HttpClientHandler handler = new HttpClientHandler() { UseCookies = false })
                {
                    dynamic dataModel = new ExpandoObject();
                    // A null token, key or parentGUID makes Trim throw, so the catch returns the
                    // empty default. rowGUID is passed untrimmed.
                    dataModel.AuthenticationToken = authenticationToken.Trim();
                    dataModel.ManagerKey = managerKey.Trim();
                    dataModel.EntityType = "SaleOrderLine";
                    dataModel.EntityID = "";
                    dataModel.EntityViewID = "1000034";
                    dataModel.ActionType = "SetProperty";
                    dataModel.PropertyName = "ConsiderGenericMaterial";
                    dataModel.PropertyStringValue = istrue;
                    dataModel.Guid = rowGUID;
                    dataModel.ParentGuid = parentGUID.Trim();
                    dataModel.RelationName = "SaleOrderLines";

                    string url = CommonMethods.AppSetting.apiURL + "dms/apply";
                    StringContent stringContent = new StringContent(JsonConvert.SerializeObject(dataModel));
                    using (var client = new HttpClient(handler))
                    {
                        client.DefaultRequestHeaders.Add("Cookie", ("AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB) ?? "");
                        stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        var response = await client.PostAsync(url, stringContent);
                        // On any other status the body is not read and the empty default stays.
                        if (response.IsSuccessStatusCode)
                        {
                            string result = await response.Content.ReadAsStringAsync();
                            picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                        }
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
