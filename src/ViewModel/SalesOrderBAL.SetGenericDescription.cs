/*
 * Sends one property update for a sales order line to the server and returns the parsed reply. The
 * method builds a JSON body from an ExpandoObject, adds cookie values from the last logged-in
 * user, posts it to the apply endpoint under apiURL, and deserializes a success response into
 * SetPropertyStockPointList. A non-success status or any exception leaves the newly constructed,
 * unfilled result.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;

using static MelvoBex.CommonMethods.AppSetting;
using System.Net;
using System.Net.Http.Headers;
using Android.Runtime;
using System.Dynamic;
using Android;

namespace MelvoBex.ViewModel
{
   public partial class SalesOrderBAL
    {
        /// <summary>
        /// The token, manager key and parent GUID are trimmed, but rowGUID and the value are sent
        /// as given; a null among the trimmed arguments throws and is caught below.
        /// </summary>
        public async Task<SetPropertyStockPointList> SetGenricDes(string authenticationToken, string managerKey, string parentGUID, string rowGUID, string propertySrtingValue)
        {
            // Created before the try so callers get a non-null object even when the request fails
            // or returns an error status.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();

            try
            {

                UserInfo users = ANLoginManager.getInstance().GetLastLoggedUser();
                // UseCookies is off so the Cookie header added below is sent as written instead of
                // coming from the handler's cookie container.
                using (var handler = new HttpClientHandler { UseCookies = false })
                using (var client = new HttpClient(handler))
                {

                    // Each property set on the ExpandoObject becomes a JSON field with the same
                    // name when serialized.
                    dynamic requestbody = new ExpandoObject();

                    requestbody.AuthenticationToken = authenticationToken.Trim();
                    requestbody.ManagerKey = managerKey.Trim();
                    requestbody.EntityType = "SaleOrderLine";
                    requestbody.EntityID = "";
                    requestbody.EntityViewID = "1000034";
                    requestbody.ActionType = "SetProperty";
                    requestbody.PropertyName = "GenericMaterialDescription";
                    requestbody.PropertyStringValue = propertySrtingValue;
                    requestbody.Guid = rowGUID;
                    requestbody.ParentGuid = parentGUID.Trim();
                    requestbody.RelationName = "SaleOrderLines";

                    string URLApplyRes = apiURL + "dms/apply";
                     
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + users.CookiesAuthenticationToken + "; SessionKey=" + users.SessionKey+";AWSELB="+users.AWSELB ?? "");

                    string responval = Newtonsoft.Json.JsonConvert.SerializeObject(requestbody);
                    var content = new StringContent(responval, Encoding.UTF8, "application/json");

                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(URLApplyRes, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseContent);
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
