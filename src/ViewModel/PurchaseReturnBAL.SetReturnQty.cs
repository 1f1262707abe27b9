/*
 * Sends one quantity update for a purchase return requisition line to the server's dms/apply
 * endpoint and returns the parsed reply. SetValueforReturnQty builds a JSON SetProperty request
 * from the caller's tokens and row identifiers, adds session cookies from the last logged-in user,
 * posts it, and deserializes a successful response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Android.OS;
using MelvoBex.Models;
using Newtonsoft.Json;
using Android.Util;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        public async Task<SetPropertyStockPointList> SetValueforReturnQty(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid,  string rowGuID)
        {
            // Created up front so the caller still gets an object when the request throws or
            // returns a non-success status.
            SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
            try
            {
                // Read before the request is built because its cookie token, session key and
                // AWSELB value go into the Cookie header below.
                UserInfo lastLoginUser = ANLoginManager.getInstance().GetLastLoggedUser();

                var clientHandler = new System.Net.Http.HttpClientHandler();
                // Turned off so the handler does not manage cookies itself, letting the hand-built
                // Cookie header below be sent.
                clientHandler.UseCookies = false;
                using (var client = new System.Net.Http.HttpClient(clientHandler))
                {
                    dynamic data = new System.Dynamic.ExpandoObject();

                    data.AuthenticationToken = authenticationToken.Trim();
                    data.ManagerKey = managerKey.Trim();
                    data.EntityType = "PurchaseRetRequisitionLine";
                    data.EntityID = "";
                    data.EntityViewID = "1000081";
                    data.ActionType = "SetProperty";


                    data.PropertyName = "Qty";
                    data.PropertyStringValue = propertyStringValue;
                    data.Guid = rowGuID;
                    data.ParentGuid = ParentGUid.Trim();

                    data.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";


                    var jsonn = JsonConvert.SerializeObject(data);

                    HttpContent httpContent = new StringContent(jsonn);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoginUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoginUser.SessionKey + ";AWSELB=" + lastLoginUser.AWSELB ?? "");

                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, httpContent);

                    // A non-success response body is never read, so the caller receives the object
                    // created at the start.
                    if (response.IsSuccessStatusCode)
                    {
                        var responseResult = await response.Content.ReadAsStringAsync();

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseResult);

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
