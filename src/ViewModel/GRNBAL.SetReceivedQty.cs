/*
 * Sets the VirtualQty property of one purchase invoice line by posting a SetProperty action to the
 * server's dms/apply endpoint, and returns the reply deserialized into SetPropertyStockPointList.
 * The line is identified by the row GUID and its parent GUID. Session cookies come from the last
 * logged-in user held by ANLoginManager. When the status is not a success, or any exception is
 * thrown, the caller gets the object created at the start instead.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        #region "Stock Point Set Value For Received Qty"
        public async Task<SetPropertyStockPointList> SetValueforReceivedQTY(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string rowGuID)
        {
            // Created up front so failure paths still return this object rather than null.
            SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // Cookies are off so the Cookie header built below is sent as written, not
                // replaced by the handler's own cookie container.
                handler.UseCookies = false;
                using (HttpClient client = new HttpClient(handler))
                {

                    var lastLoginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic jsonObject = new System.Dynamic.ExpandoObject();
                    // A null token, key or parent GUID makes Trim throw, which the catch turns
                    // into the default result; rowGuID is passed untrimmed.
                    jsonObject.AuthenticationToken = authenticationToken.Trim();
                    jsonObject.ManagerKey = managerKey.Trim();
                    jsonObject.EntityType = "PurchaseInvoiceLine";
                    jsonObject.EntityID = "";
                    jsonObject.EntityViewID = "1000068";
                    jsonObject.ActionType = "SetProperty";
                    jsonObject.PropertyName = "VirtualQty";
                    jsonObject.PropertyStringValue = propertyStringValue;
                    jsonObject.Guid = rowGuID;
                    jsonObject.ParentGuid = ParentGUid.Trim();
                    jsonObject.RelationName = "";

                    var strUrl = AppSetting.apiURL + "dms/apply";
                    var doPost = new StringContent(JsonConvert.SerializeObject(jsonObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoginUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoginUser.SessionKey + ";AWSELB="+ lastLoginUser.AWSELB  ?? "") ;
                    doPost.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(strUrl, doPost);


                    // On a non-success status nothing is read, and qtyObject stays as first
                    // created.
                    if (response.IsSuccessStatusCode)
                    {
                        var responseBody = await response.Content.ReadAsStringAsync();

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseBody);
                    }
                }
            }
            catch (Exception ex)
            {

            }

            return qtyObject;
        }

    
        #endregion
    }
}
