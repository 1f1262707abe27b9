/*
 * Posts a SetProperty request to the dms/apply endpoint that sets the BillingType of a purchase
 * order document, then returns the deserialized reply. The request carries the caller's tokens in
 * a JSON body and the last logged-in user's stored values in a Cookie header. A thrown exception
 * or a non-success status returns the freshly created default object instead.
 */
using Android.Content;
using Android.Content.PM;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetBillingType(
          string authenticationToken,
          string managerKey,
          long propertyStringValue,
          string guid)
        {
            // This default instance is what the caller receives unless a successful response is
            // deserialized.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                var userDetailsData = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // With handler cookies off, the Cookie header added by hand below is what
                // identifies the session.
                handler.UseCookies = false;
                using (HttpClient clientt = new HttpClient(handler))
                {
                    dynamic obj = new ExpandoObject();
                    // Trim throws on a null argument, and the catch below then returns the default
                    // result.
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "PurchaseOrderDocument";
                    obj.EntityID = "";
                    obj.EntityViewID = "1000011";
                    obj.ActionType = "SetProperty";
                    obj.PropertyName = "BillingType";
                    // The value is a long, so it serializes as a JSON number even though the field
                    // is named as a string value.
                    obj.PropertyStringValue = propertyStringValue;
                    obj.Guid = guid.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";
                    var apiURL = AppSetting.apiURL + "dms/apply";
                    // Joins the stored authentication token, session key and AWSELB value of the
                    // last logged-in user; a null user throws and ends in the catch.
                    var cookieString = "AuthenticationToken=" + userDetailsData.CookiesAuthenticationToken + "; SessionKey=" + userDetailsData.SessionKey + ";AWSELB=" + userDetailsData.AWSELB + "" ?? "";
                    string jsonBody = JsonConvert.SerializeObject(obj);
                    StringContent data = new StringContent(jsonBody);
                    clientt.DefaultRequestHeaders.Add("Cookie", cookieString);
                    data.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await clientt.PostAsync(apiURL, data);
                    // On a non-success status the body is not read and the default result is
                    // returned.
                    if (response.IsSuccessStatusCode)
                    {
                        var stringResponse = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(stringResponse);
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
