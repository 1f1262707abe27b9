/*
 * Wraps calls to a remote API whose routes sit under Dms. Each public method builds one JSON
 * request, posts it with the last logged-in user's session cookies, and turns the reply into a
 * typed model. Payloads are ExpandoObject instances that carry the trimmed authentication token
 * and manager key, plus fixed entity type and view identifiers, and go to the Create, Query or
 * apply route under AppSetting.apiURL. Record-level calls use entity type CustomEntity28, while
 * line-level calls use CustomEntity29 and pass a ParentGuid beside their own Guid. Errors never
 * reach the caller: a non-success status or any exception makes the method return its default or
 * previously held object.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using MelvoBex.Utils;
using static Android.App.ActionBar;
using System.Net.Http;
using MelvoBex.CommonMethods;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
    /// <summary>
    /// Every method creates and disposes its own handler and HttpClient, so no connection is kept
    /// between calls. The only instance state these methods write is the newSaleOrderObject field.
    /// </summary>
    public class PurchaseReturnApprovalBAL
    {
        public SalesOrderList tableObject;
        /// <summary>
        /// Written and returned by GetInfoForNewPurchaseReturnApproval, so after a call it holds
        /// the latest Create reply. The next call on the same instance replaces it.
        /// </summary>
        public NewSaleOrder newSaleOrderObject;

        /// <summary>
        /// Asks the Create route for a new record of entity CustomEntity28 with EntityID 0 for the
        /// given company. It returns the deserialized reply, or an empty NewSaleOrder when the
        /// server answers with a non-success status.
        /// </summary>
        public async Task<NewSaleOrder> GetInfoForNewPurchaseReturnApproval(string authenticationToken, string managerKey, long companyID)
        {
            try
            {

                // This lookup runs before the field is reset, so if it throws, the catch returns
                // whatever newSaleOrderObject already held, which is null on a fresh instance.
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                // Reset here so that a non-success reply returns an empty object rather than the
                // previous call's result.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler clientHandler = new HttpClientHandler();
                // With UseCookies false the handler skips its cookie container, which lets the
                // hand-built Cookie header below reach the server unchanged.
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    // Trim throws on a null token or key. The catch below swallows that exception,
                    // so a null argument yields the empty object set just above instead of an
                    // error.
                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();

                    // These literals are sent as they stand; the same view ID 1000028 appears in
                    // every request built by this class.
                    actionsObject.EntityType = "CustomEntity28"; ;
                    actionsObject.EntityID = "0";
                    actionsObject.CompanyID = companyID;
                    actionsObject.EntityViewID = "1000028";


                    // The route is joined by plain concatenation, so the base URL must already end
                    // with a separator: a base ending in api/ gives api/Dms/Create.
                    string url = AppSetting.apiURL + "Dms/Create";


                    // Built by hand from three values of the last logged-in user. For example,
                    // CookiesAuthenticationToken abc, SessionKey s1 and AWSELB x give
                    // "AuthenticationToken=abc; SessionKey=s1;AWSELB=x". A null user throws here
                    // and ends in the catch.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");

                    // The expando serializes as a flat JSON object keyed by the property names
                    // assigned above, for example
                    // {"AuthenticationToken":"t1","ManagerKey":"m1",...}, with CompanyID as a
                    // number.
                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));
                    // Replaces StringContent's default text/plain media type so that the server
                    // reads the body as JSON.
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    // Only 2xx replies are read. Any other status returns the default object
                    // without looking at the body.
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // Newtonsoft maps matching JSON keys onto NewSaleOrder. By default, keys
                        // with no matching member are ignored rather than raising an error.
                        newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the field itself, so the caller and this instance hold the same object.
            return newSaleOrderObject;
        }

        /// <summary>
        /// Posts a query for field 1000367 of view 1000028, filtered by company, to Dms/Query. The
        /// object is created before the request, so a failed call hands back an empty
        /// SaleOrderListforNewPickList.
        /// </summary>
        public async Task<SaleOrderListforNewPickList> GetDistributorList(string authenticationToken, string managerKey, long companyID)
        {
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();

                    // The select, filter and sort strings and the page number are empty, and the
                    // page size is fixed at 50. All of these go as text; FilterCompanyID is the
                    // only number in this payload.
                    actionsObject.FieldID = "1000367";
                    actionsObject.ViewID = "1000028";
                    actionsObject.FilterCompanyID = companyID;
                    actionsObject.SelectString = "";
                    actionsObject.FilterString = "";
                    actionsObject.SortString = "";
                    // A string, so the JSON carries "false" in quotes rather than a boolean.
                    actionsObject.IsDistinct = "false";
                    actionsObject.PageNumber = "";
                    actionsObject.PageSize = "50";


                    string url = AppSetting.apiURL + "Dms/Query";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    // The header only has to be set before PostAsync. Its place relative to the
                    // body construction does not change the request.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // A successful reply replaces the empty default. The method returns
                        // whatever this deserializes to, including null if the body itself is JSON
                        // null.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }
        /// <summary>
        /// Sets the Distributor property on the CustomEntity28 record named by guid, using the
        /// generic apply route with ActionType SetProperty.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetDistributorList(string authenticationToken, string managerKey, long propertyValue, string guid)
        {
            // Returned unchanged when the request fails or throws, so callers always receive an
            // object unless the body deserializes to null.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();

                    actionsObject.EntityType = "CustomEntity28";
                    // Empty here while Create sends 0; this request relies on the Guid field
                    // below.
                    actionsObject.EntityID = "";
                    actionsObject.EntityViewID = "1000028";

                    actionsObject.ActionType = "SetProperty";
                    actionsObject.PropertyName = "Distributor";
                    // propertyValue is a long, so despite the key name the JSON carries a number:
                    // 42 serializes as "PropertyStringValue":42, not "42".
                    actionsObject.PropertyStringValue = propertyValue;
                    // A null guid throws inside Trim, and the caller then gets the empty
                    // confirmation object.
                    actionsObject.Guid = guid.Trim();
                    actionsObject.ParentGuid = "";
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "Dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");


                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }
        /// <summary>
        /// Runs stored action 1000088 against the CustomEntity28 record given by guid and returns
        /// the reply as SetPropertyPurchaseReturnApproval. Unlike the SetProperty calls, it sends
        /// an ActionId and no property name or value.
        /// </summary>
        public async Task<SetPropertyPurchaseReturnApproval> GenrateDataforPurchaseReturnApproval(string authenticationToken, string managerKey, string guid)
        {
            SetPropertyPurchaseReturnApproval setPicklistObject = new SetPropertyPurchaseReturnApproval();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();

                    actionsObject.EntityType = "CustomEntity28";
                    // Sends EntityID 0 together with a Guid, while the SetProperty and Save calls
                    // send an empty EntityID.
                    actionsObject.EntityID = "0";
                    actionsObject.EntityViewID = "1000028";
                    actionsObject.ActionId = "1000088";

                    // StoreAction tells the apply route to run the action named by ActionId
                    // instead of writing a single property.
                    actionsObject.ActionType = "StoreAction";
                    actionsObject.Guid = guid.Trim();
                    actionsObject.ParentGuid = "";
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "Dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");


                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPurchaseReturnApproval>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }
        /// <summary>
        /// Sets the Approve property of one line record (CustomEntity29) named by listGuid under
        /// the parent record ParentGUid. The value is sent as given, while both guids are trimmed.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> ApprovedforSetProperty(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string listGuid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();


                    // Line-level entity type, unlike the CustomEntity28 used for the parent record
                    // in the other calls; the view ID stays 1000028.
                    actionsObject.EntityType = "CustomEntity29";
                    actionsObject.EntityID = "";
                    actionsObject.EntityViewID = "1000028";
                    actionsObject.ActionType = "SetProperty";
                    actionsObject.PropertyName = "Approve";
                    actionsObject.PropertyStringValue = propertyStringValue;
                    actionsObject.Guid = listGuid.Trim();
                    // Both guids must be non-null. A null in either one throws inside Trim, and
                    // the caller gets the empty confirmation.
                    actionsObject.ParentGuid = ParentGUid.Trim();
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return qtyObject;
        }



        /// <summary>
        /// Builds the same line-level SetProperty request as ApprovedforSetProperty, but writes
        /// Remarks. The remarks text is not trimmed, so leading or trailing spaces reach the
        /// server.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetDamageRemarks(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();


                    actionsObject.EntityType = "CustomEntity29";
                    actionsObject.EntityID = "";
                    actionsObject.EntityViewID = "1000028";
                    actionsObject.ActionType = "SetProperty";
                    actionsObject.PropertyName = "Remarks";
                    // A null remarks value does not throw here; the default serializer writes it
                    // as JSON null.
                    actionsObject.PropertyStringValue = propertyStringValue;
                    actionsObject.Guid = Guid.Trim();
                    actionsObject.ParentGuid = ParentGUid.Trim();
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return qtyObject;
        }

        /// <summary>
        /// Writes the ApprovedQty property of a line. The quantity travels as a string, so "5" is
        /// sent as "5" and any number formatting is up to the caller.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetApprovedQty(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();


                    actionsObject.EntityType = "CustomEntity29";
                    actionsObject.EntityID = "";
                    actionsObject.EntityViewID = "1000028";
                    actionsObject.ActionType = "SetProperty";
                    // Only the property name differs from SetDamageRemarks and
                    // ApprovedforSetProperty; the entity type, view ID and guid handling are the
                    // same.
                    actionsObject.PropertyName = "ApprovedQty";
                    actionsObject.PropertyStringValue = propertyStringValue;
                    actionsObject.Guid = Guid.Trim();
                    actionsObject.ParentGuid = ParentGUid.Trim();
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return qtyObject;
        }

        /// <summary>
        /// Sends ActionType Save for the CustomEntity28 record named by parentGuid, with an empty
        /// ParentGuid and relation name.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetSaveCall(string authenticationToken, string managerKey, string parentGuid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (var client = new HttpClient(clientHandler))
                {
                    dynamic actionsObject = new ExpandoObject();

                    actionsObject.AuthenticationToken = authenticationToken.Trim();
                    actionsObject.ManagerKey = managerKey.Trim();

                    actionsObject.EntityType = "CustomEntity28";
                    actionsObject.EntityID = "";
                    actionsObject.EntityViewID = "1000028";
                    actionsObject.ActionType = "Save";
                    // This guid is not trimmed, unlike in the other calls, so surrounding
                    // whitespace is sent as is. A null value does not throw and serializes as JSON
                    // null.
                    actionsObject.Guid = parentGuid;
                    actionsObject.ParentGuid = "";
                    actionsObject.RelationName = "";


                    string url = AppSetting.apiURL + "dms/apply";


                    var httpContent = new StringContent(JsonConvert.SerializeObject(actionsObject));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    HttpResponseMessage response = await client.PostAsync(url, httpContent);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // Reuses the SetPropertyPicklistConfirmation model that the SetProperty
                        // calls use, so a save reply is read through the same members.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(json);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Holds the empty default unless a 2xx reply was deserialized; exceptions from any
            // earlier step end up here as well.
            return qtyObject;
        }

    }

}
