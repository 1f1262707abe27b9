/*
 * Sends one SetProperty request that writes the QtyDamaged value of a purchase invoice line,
 * identified by its row GUID and parent GUID, to the server's dms/apply endpoint, and returns the
 * parsed reply. The JSON body carries the caller's authentication token and manager key. The last
 * logged-in user's cookie token, session key and AWSELB value go in a hand-built Cookie header. A
 * non-success status or any exception yields the empty object created at the start.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using MelvoBex.CommonMethods;
using System.Net;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {



        public async Task<SetPropertyStockPointList> SetValueforDamageQTY(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string rowGuID)
        {
            // Created before the try so the method returns a non-null object even when the post
            // fails, returns an error status, or throws.
            var QtyObject = new SetPropertyStockPointList();
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // With cookies disabled on the handler, the Cookie header added below is sent
                // exactly as built rather than being replaced from a cookie container.
                handler.UseCookies = false;
                using (var httpclient = new HttpClient(handler))
                {
                    UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic obj = new System.Dynamic.ExpandoObject();
                    // authenticationToken, managerKey and ParentGUid are trimmed, so a null in any
                    // of them throws and ends in the catch with the empty result.
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "PurchaseInvoiceLine";
                    obj.EntityID = "";

                    obj.EntityViewID = "1000068";
                    obj.ActionType = "SetProperty";
                    obj.PropertyName = "QtyDamaged";
                    obj.PropertyStringValue = propertyStringValue;

                    obj.Guid = rowGuID;
                    obj.ParentGuid = ParentGUid.Trim();
                    obj.RelationName = "";

                    var postUrl = AppSetting.apiURL + "dms/apply";

                    var jsonBody = JsonConvert.SerializeObject(obj);

                    var content = new StringContent(jsonBody);
                    httpclient.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB + "" ?? "");


                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var httpResponseMessage = await httpclient.PostAsync(postUrl, content);

                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        var response = await httpResponseMessage.Content.ReadAsStringAsync();
                        
                        // If the reply cannot be parsed, the exception skips this assignment and
                        // QtyObject stays the empty default.
                        QtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(response);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return QtyObject;


        }

    }
}
