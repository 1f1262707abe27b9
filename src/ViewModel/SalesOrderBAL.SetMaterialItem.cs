/*
 * Sends one property change for a material row to the server's "dms/apply" endpoint and returns
 * the parsed reply. A JSON payload is built from the caller's values plus fixed AppSetting values.
 * Session cookies come from the last logged-in user, and a successful response body is
 * deserialized into SetPropertyStockPointList. On a non-success status or any exception, the
 * caller gets the empty instance created at the start.
 */
using Android.Net;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetValueforMaterialItem(string authenticationToken, string managerKey, string propertyStringValue,
            string parentGUID, string rowGUID)
        {
            // This is created before the request, so the method returns a non-null default object
            // when the call fails or throws.
            SetPropertyStockPointList materialitemObject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                var handler = new HttpClientHandler();
                // With the handler's cookie handling off, the Cookie header set by hand below is
                // the one the request carries.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    // A null token, key or parent GUID makes Trim throw, which ends in the catch
                    // and returns the default object.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = AppSetting.SPMaterialEntityType;
                    payload.EntityID = "";
                    payload.EntityViewID = AppSetting.SPMaterialEntityViewID;
                    payload.ActionType = AppSetting.SPMaterialActionType;
                    payload.PropertyName = AppSetting.SPMaterialPropertyName;
                    payload.PropertyStringValue = propertyStringValue;
                    payload.Guid = rowGUID;
                    payload.ParentGuid = parentGUID.Trim();
                    payload.RelationName = AppSetting.SPMaterialRelationName;
                    string consumerApiURL = AppSetting.apiURL + "dms/apply";
                    string json = JsonConvert.SerializeObject(payload);
                    var httpContent = new StringContent(json);
                    // The header joins three values stored on the user info into a single cookie
                    // string.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; " +
                    "SessionKey=" + userInfo.SessionKey + ";" + "AWSELB=" + userInfo.AWSELB ?? ""
                    );
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var resp = await client.PostAsync(consumerApiURL, httpContent);
                    if (resp.IsSuccessStatusCode)
                    {
                        var response = await resp.Content.ReadAsStringAsync();
                        // If deserialization throws, the assignment is skipped and the default
                        // object is returned.
                        materialitemObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(response);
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
