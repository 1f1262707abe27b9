/*
 * Both methods build a JSON body from an ExpandoObject, POST it to the DMS API under
 * AppSetting.apiURL, and deserialize the reply into a model. SetPropertyIsSelect sends a
 * SetProperty action that sets the "Select" property of one row under a parent record in the
 * SchemeDetails relation. GetInfoByListID posts to Dms/Update for a SaleInvoiceDocument entity of
 * a company. Each reads the last logged user from ANLoginManager and sends that user's cookie
 * values in a Cookie header it sets by hand. A non-success status or any exception yields the
 * object prepared before the request, not the server reply.
 */
using Android.Runtime;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyIsSelect(string authenticationToken, string managerKey, bool propertyStringValue, string Parentguid, string rowGUID)
        {
           
           
                // This is created before the try, so a failed status code or any caught exception
                // returns this empty instance instead of null.
                SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {

                UserInfo args = new UserInfo();

                // This replaces the new UserInfo above; the Cookie header below takes its values
                // from this user.
                args = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler handler = new HttpClientHandler();
                // Cookie handling is turned off on the handler, so the Cookie header added to the
                // request below is the one that gets sent.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic expandoObj = new ExpandoObject();

                    // If the token or key is null, Trim throws; the catch below then returns the
                    // empty object.
                    expandoObj.AuthenticationToken = authenticationToken.Trim();
                    expandoObj.ManagerKey = managerKey.Trim();
                    expandoObj.EntityType = "CustomEntity111";
                    expandoObj.EntityID = "";
                    expandoObj.EntityViewID = "1000038";
                    expandoObj.ActionType = "SetProperty";
                    expandoObj.PropertyName = "Select";
                    // The bool is assigned directly, so it serializes as JSON true or false, not
                    // as a string.
                    expandoObj.PropertyStringValue = propertyStringValue;
                    // Guid names the row to change, and ParentGuid names the record that holds it
                    // through SchemeDetails.
                    expandoObj.Guid = rowGUID;
                    expandoObj.ParentGuid = Parentguid;
                    expandoObj.RelationName = "SchemeDetails";
                    var url = AppSetting.apiURL + "dms/apply";
                    string json = JsonConvert.SerializeObject(expandoObj);
                    var content = new StringContent(json);
                    // The header carries the authentication token, session key and AWSELB value of
                    // the last logged user.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + args.CookiesAuthenticationToken + "; SessionKey=" + args.SessionKey + ";AWSELB=" + args.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage httpResultInfo = await client.PostAsync(url, content);
                    // The reply is deserialized only on a success status; otherwise the empty
                    // object from above is returned.
                    if (httpResultInfo.IsSuccessStatusCode)
                    {
                        var response = await httpResultInfo.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(response);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return stockPointDataobject;
        }
        public async Task<NewDispatchlist> GetInfoByListID(string authenticationToken, string managerKey, long companyID, string EntityID)
        {

            try
            {
                UserInfo args = new UserInfo();

                args = ANLoginManager.getInstance().GetLastLoggedUser();
                // The field is reset here, so a request that fails after this point returns a
                // fresh empty object. An exception thrown before this line leaves the field's
                // earlier value in place, and that value is returned.
                newDispatchlist = new NewDispatchlist();
                HttpClientHandler handler = new HttpClientHandler();
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic expandoObj = new ExpandoObject();

                    expandoObj.AuthenticationToken = authenticationToken.Trim();
                    expandoObj.ManagerKey = managerKey.Trim();
                    expandoObj.EntityType = "SaleInvoiceDocument";
                    expandoObj.EntityID = EntityID;
                    expandoObj.CompanyID = companyID;
                    expandoObj.EntityViewID = "1000038";
                    // The request has the same shape as in SetPropertyIsSelect, but CompanyID and
                    // EntityID identify the sale invoice document.
                    var url = AppSetting.apiURL + "Dms/Update";
                    string json = JsonConvert.SerializeObject(expandoObj);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + args.CookiesAuthenticationToken + "; SessionKey=" + args.SessionKey + ";AWSELB=" + args.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage httpResultInfo = await client.PostAsync(url, content);
                    if (httpResultInfo.IsSuccessStatusCode)
                    {
                        var response = await httpResultInfo.Content.ReadAsStringAsync();
                        newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(response);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // The method returns the class member rather than a local, so the result also stays on
            // the instance.
            return newDispatchlist;
        }
    }
}
