/*
 * Sets the cancellation remarks of one purchase-return requisition line by posting a SetProperty
 * action to the dms/apply endpoint. The request body carries the caller's token and manager key,
 * while the session cookies come from the last logged-in user. The server's parsed reply is
 * returned, and any failure yields an empty result object instead.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Java.Util.Regex;
using Android.Util;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        public async Task<SetPropertyStockPointList> SetValueforRemarks(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string rowGuID)
        {
            // Starts as a new empty object, so a non-success status or a caught exception still
            // returns a non-null result.
            SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
            try
            {
                var CurntUserDetail = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off so the handler does not manage cookies itself, and
                // the Cookie header added below is sent as written.
                var httpClientHandler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(httpClientHandler))
                {
                    dynamic finalJObj = new System.Dynamic.ExpandoObject();

                    // A null token, manager key or parent GUID makes Trim throw; the empty catch
                    // below turns that into the empty result.
                    finalJObj.AuthenticationToken = authenticationToken.Trim();
                    finalJObj.ManagerKey = managerKey.Trim();
                    finalJObj.EntityType = "PurchaseRetRequisitionLine";
                    finalJObj.EntityID = "";
                    finalJObj.EntityViewID = "1000081";
                    finalJObj.ActionType = "SetProperty";
                    finalJObj.PropertyName = "CancellationRemarks";
                    finalJObj.PropertyStringValue = propertyStringValue;
                    // The row GUID is sent untrimmed, unlike the parent GUID.
                    finalJObj.Guid = rowGuID;
                    finalJObj.ParentGuid = ParentGUid.Trim();
                    finalJObj.RelationName = "";


                    string apiUrl = AppSetting.apiURL + "dms/apply";

                    var myContent = JsonConvert.SerializeObject(finalJObj);
                    var stringContent = new StringContent(myContent);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + CurntUserDetail.CookiesAuthenticationToken + "; SessionKey=" + CurntUserDetail.SessionKey + ";AWSELB=" + CurntUserDetail.AWSELB ?? "");
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(apiUrl, stringContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var message = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(message);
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
