/*
 * Sets the Rate property of one sale order line on the server to a given string value, with the
 * line picked by its row GUID under a parent GUID. The method builds a dynamic JSON body and adds
 * the last logged-in user's authentication token, session key and AWSELB values as a Cookie
 * header. It posts the body to the "dms/apply" endpoint and turns a successful reply into a
 * SetPropertyStockPointList. Any failure returns an empty instance instead of throwing.
 */
using Android.Media;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Dynamic;
using MelvoBex.Models;
using System.Net.Http;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;
using System.Net.Http.Headers;
using System.Net;

namespace MelvoBex.ViewModel
{
    /// <summary>
    /// Class to handle the sales order requests
    /// </summary>
    public partial class SalesOrderBAL
    {   
        #region Generic Code Save
        /// <summary>
        /// This is used to set the Rate of a sale order line
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="propertyStringValue"></param>
        /// <param name="parentGUID"></param>
        /// <param name="rowGUID"></param>
        /// <returns></returns>
        public async Task<SetPropertyStockPointList> ModifyDPLforGenericCode(string authenticationToken, string managerKey, string propertyStringValue, string parentGUID, string rowGUID)
        {
           
            // A new empty instance is made here, so a non-success status or any caught exception
            // still gives the caller a non-null object.
            SetPropertyStockPointList materialitemObject = new SetPropertyStockPointList();
            try
            {

                // The user's values are needed for the Cookie header. If no user is found, using
                // it throws, and the catch returns the empty result.
                var currentUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // The handler has cookie handling turned off, so the Cookie header added by hand
                // is the one that is sent.
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {

                    dynamic Param = new ExpandoObject();

                    // Calling Trim on a null token, key or parent GUID throws, and the catch turns
                    // that into the empty result.
                    Param.AuthenticationToken = authenticationToken.Trim();
                    Param.ManagerKey = managerKey.Trim();
                    Param.EntityType = "SaleOrderLine";
                    Param.EntityID = "";
                    Param.EntityViewID = "1000034";
                    Param.ActionType = "SetProperty";
                    Param.PropertyName = "Rate";
                    Param.PropertyStringValue = propertyStringValue;
                    Param.Guid = rowGUID;
                    Param.ParentGuid = parentGUID.Trim();
                    Param.RelationName = "SaleOrderLines";


                    string apiurl = AppSetting.apiURL + "dms/apply";

                    var jsonRequest = JsonConvert.SerializeObject(Param);
                    var stringContent = new StringContent(jsonRequest);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + currentUser.CookiesAuthenticationToken + "; SessionKey=" + currentUser.SessionKey + ";AWSELB=" + currentUser.AWSELB ?? "");
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(apiurl, stringContent);

                    // On a non-success status the body is never read, and the empty object from
                    // above is returned.
                    if (response.IsSuccessStatusCode)
                    {
                        var jsoncontent = await response.Content.ReadAsStringAsync();
                        materialitemObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(jsoncontent);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return materialitemObject;
        }
        #endregion

    }
}
