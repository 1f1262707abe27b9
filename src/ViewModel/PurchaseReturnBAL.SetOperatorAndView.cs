/*
 * Posts JSON requests to the configured API for purchase-return requisition documents and turns
 * each reply into a model object. SetOperatorValue sends a SetProperty action for
 * RequestingContactID to dms/apply, and GetInformationByListItemID sends an entity ID and company
 * ID to Dms/Update. Both read the last logged-in user's cookie values into a hand-built Cookie
 * header, so a user must be logged in first. The second method stores its result in the field
 * newSaleOrderObject, which the rest of the partial class shares.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        public async Task<SetPropertyStockPointList> SetOperatorValue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Starts as an empty instance, so a non-success status or any exception returns this
            // object rather than null.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo _userInfo = Utils.ANLoginManager.getInstance().GetLastLoggedUser();

                // With the handler's cookie handling turned off, the Cookie header added below is
                // the one the request carries.
                HttpClientHandler clientHandler = new HttpClientHandler()
                {
                    UseCookies = false,
                };

                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic data = new ExpandoObject();
                    // Trim throws on a null token, key or guid; the catch then returns the empty
                    // object.
                    data.AuthenticationToken = authenticationToken.Trim();
                    data.ManagerKey = managerKey.Trim();
                    data.EntityType = "PurchaseRetRequisitionDocument";
                    data.EntityID = "";
                    data.EntityViewID = "1000081";
                    data.ActionType = "SetProperty";
                    data.PropertyName = "RequestingContactID";
                    data.PropertyStringValue = propertyStringValue;
                    data.Guid = guid.Trim();
                    data.ParentGuid = "";
                    data.RelationName = "";
                    // apiURL is joined without a separator, so it has to end with a slash for the
                    // path to be valid.
                    string url = AppSetting.apiURL + "dms/apply";
                    string json = JsonConvert.SerializeObject(data);

                    StringContent content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + _userInfo.CookiesAuthenticationToken + "; SessionKey=" + _userInfo.SessionKey + ";AWSELB=" + _userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    // On a non-success status the body is never read and the empty object stays.
                    if (response.IsSuccessStatusCode)
                    {
                        string apiResponse = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(apiResponse);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return stockPointDataobject;
        }

        public async Task<NewSaleOrder> GetInformationByListItemID(string authenticationToken, string managerKey, long companyID,long entityID)
        {
            try
            {
                UserInfo _userInfo = Utils.ANLoginManager.getInstance().GetLastLoggedUser();

                // Resets the shared field on each call, so a failed request returns a fresh empty
                // object; an exception in the login lookup above happens before this and leaves
                // the previous call's value.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler clientHandler = new HttpClientHandler()
                {
                    UseCookies = false,
                };

                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic data = new ExpandoObject();
                    data.AuthenticationToken = authenticationToken.Trim();
                    data.ManagerKey = managerKey.Trim();
                    data.EntityType = "PurchaseRetRequisitionDocument";
                    // Unlike SetOperatorValue, the IDs go out as JSON numbers, and no action,
                    // property or guid fields are sent.
                    data.EntityID = entityID;
                    data.CompanyID = companyID;
                    data.EntityViewID = "1000081";
                    string url = AppSetting.apiURL + "Dms/Update";
                    string json = JsonConvert.SerializeObject(data);

                    StringContent content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + _userInfo.CookiesAuthenticationToken + "; SessionKey=" + _userInfo.SessionKey + ";AWSELB=" + _userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string apiResponse = await response.Content.ReadAsStringAsync();
                        newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(apiResponse);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the field's current value, the same object other members reading
            // newSaleOrderObject see.
            return newSaleOrderObject;
        }

    }
}
