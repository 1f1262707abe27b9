/*
 * Sends the pick-list screens' requests to a JSON web API and turns the replies into model
 * objects. Every method follows the same path: read the last logged-in user for session cookie
 * values, build a dynamic request body, POST it with a fresh HttpClient to a path under
 * AppSetting.apiURL, and deserialize the body only when the status is a success. Queries go to
 * dms/Query, a new document comes from Dms/Create, an existing one from Dms/Update, and property
 * changes or the final action go to dms/apply, which names the document by a caller-supplied guid.
 * Any exception is swallowed, so callers get an empty or earlier object rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Dynamic;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;


namespace MelvoBex.ViewModel
{
    /// <summary>
    /// Keeps no HTTP objects between calls; its only shared state is the two public result fields,
    /// which three of the methods overwrite.
    /// </summary>
    public class PickListBAL
    {
        #region To Get List
        /// <summary>
        /// Result of the most recent GetPickList call; each call replaces it with a new empty list,
        /// but only after the user lookup has succeeded.
        /// </summary>
        public SalesOrderList tableObject;
        /// <summary>
        /// Result of the most recent GetInfoForNewPickList or GetInformationByListItemID call; both
        /// reset and then assign it, so when calls overlap on one instance the last assignment
        /// wins.
        /// </summary>
        public NewPicklist newPicklistobject;
        /// <summary>
        /// Requests one page of view 1000058 for the company with PageSize 50 and returns the same
        /// object it stores in tableObject.
        /// </summary>
        public async Task<SalesOrderList> GetPickList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                
                // If this lookup throws, the catch returns whatever tableObject held from an
                // earlier call, because the reset on the next line has not run yet.
                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                // Reset so that a failed request or a non-success status yields an empty list
                // instead of the previous page.
                tableObject = new SalesOrderList();

                // With UseCookies off the handler keeps no cookie container, so the Cookie header
                // added by hand below is the one that is sent; client and handler are disposed
                // when the block ends.
                using (var handler = new HttpClientHandler() { UseCookies = false })

                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    // A null token or manager key makes Trim throw; the catch then returns the
                    // empty list set above.
                    request.AuthenticationToken = authenticationToken.Trim();
                    
                    request.ManagerKey = managerKey.Trim();
                    request.FieldID = "";
                    request.ViewID = "1000058";

                    request.FilterCompanyID = companyID;
                    request.SelectString = "";
                    request.FilterString = "";
                    request.SortString = "";

                    request.IsDistinct = "false";
                    // The only query here that sends a number for PageNumber; the search and
                    // dropdown queries send an empty string.
                    request.PageNumber = currentPageNo; //For Paging Increament
                    // Sent as the string "50", just as IsDistinct is sent as the string "false",
                    // so the JSON carries quoted values for both.
                    request.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";


                    // Rebuilds the session cookie from the stored user's token, session key and
                    // AWSELB value on every call; a null part adds nothing to the concatenation,
                    // and the header sits on this client's defaults, so it applies only to the
                    // single POST made with it.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey+";AWSELB=" + userinfoRowItem.AWSELB??"");


                     // The ExpandoObject is serialized as a JSON object whose properties are
                     // exactly the members assigned above.
                     var content = new StringContent(JsonConvert.SerializeObject(request));

                    // Replaces StringContent's default text/plain media type so the body goes out
                    // as application/json.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);



                    // On a non-success status nothing is read and the reset empty list is
                    // returned; neither the status code nor any error text reaches the caller.
                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        // A body that cannot be parsed as JSON throws here and is swallowed, so
                        // the empty list from the reset is returned.
                        tableObject = JsonConvert.DeserializeObject<SalesOrderList>(authResponse);
                    }

                }
            }

            catch (Exception ex)
            {

            }

            // Returns the same reference now held in tableObject.
            return tableObject;
        }
        #endregion

        #region To Get List BasedOn SearchKey
        /// <summary>
        /// To Get List BasedOn SearchKey
        /// </summary>
        /// <param name="searchKeyword"></param>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async Task<SalesOrderList> GetPicklistListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            // A local result, so unlike GetPickList this method leaves no state on the instance
            // and any failure returns a new empty list.
            SalesOrderList searchResult = new SalesOrderList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();

                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.FieldID = "";
                    // Searches view 1000056, not the 1000058 view that GetPickList pages through.
                    request.ViewID = "1000056";
                    request.FilterCompanyID = companyID;
                    request.SelectString = "";

                    // Doubles each single quote so the keyword stays inside the quoted like
                    // patterns; a null keyword becomes empty, and O'Neil becomes O''Neil.
                    var safeKeyword = (searchKeyword ?? "").Replace("'", "''");

                    // Matches the keyword anywhere in any of three columns; with "ab" the filter
                    // is DocName like '%ab%' OR BranchName like '%ab%' OR ContactName like '%ab%',
                    // and an empty keyword gives '%%' in each.
                    request.FilterString ="DocName like '%" + safeKeyword + "%' OR BranchName like '%" + safeKeyword + "%' OR ContactName like '%" + safeKeyword + "%'";

                    request.SortString = "";

                    request.IsDistinct = "false";
                    // No page index is sent, only PageSize 50, so the search cannot be paged the
                    // way GetPickList is.
                    request.PageNumber = "";
                    request.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey+";AWSELB=" + userinfoRowItem.AWSELB??"");


                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        searchResult = JsonConvert.DeserializeObject<SalesOrderList>(authResponse);
                    }

                }
            }
            catch (Exception ex)
            {

            }

            return searchResult;
        }
        #endregion

        #region Create New PickList
        /// <summary>
        /// Add New Picklist ID
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="companyID"></param>

        /// <returns></returns>
        public async Task<NewPicklist> GetInfoForNewPickList(string authenticationToken, string managerKey, long companyID)
        {
            // Asks Dms/Create for a blank SaleAllocationReqDocument for the company, then stores
            // the reply in newPicklistobject and also returns it.
            try
            {
                
                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                // Reset after the user lookup, so an exception in that lookup returns the object
                // from an earlier Create or Update call, while any later failure returns an empty
                // one.
                newPicklistobject = new NewPicklist();

                using (var handler = new HttpClientHandler() { UseCookies = false })

                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "SaleAllocationReqDocument";
                    // EntityID is "0" here; unlike the query calls, the company goes in CompanyID
                    // rather than FilterCompanyID, and the view goes in EntityViewID.
                    request.EntityID = "0";
                    request.CompanyID = companyID;
                    request.EntityViewID = "1000053";
                    

                    var url = AppSetting.apiURL + "Dms/Create";


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey+";AWSELB=" + userinfoRowItem.AWSELB??"");


                     var content = new StringContent(JsonConvert.SerializeObject(request));

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);



                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        // Replaces the empty reset object only when the status is a success and
                        // the body parses.
                        newPicklistobject = JsonConvert.DeserializeObject<NewPicklist>(authResponse);
                    }

                }
            }

            catch (Exception ex)
            {

            }

            return newPicklistobject;
        }
        #endregion

        #region To Get SaleOrder[D] Dropdown List
        /// <summary>
        /// To Get SaleOrder[D] Dropdown List
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async Task<SaleOrderListforNewPickList> GetSalesOrderListinPickList(string authenticationToken, string managerKey, long companyID)
        {
            // Local result, so failures return a new empty SaleOrderListforNewPickList and no
            // instance field changes.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();

                    request.AuthenticationToken = authenticationToken.Trim(); 
                    request.ManagerKey = managerKey.Trim();
                    // Queries view 1000053 for field 1001176; GetPickedbyListinPickList sends the
                    // same request with only FieldID changed, and both deserialize into
                    // SaleOrderListforNewPickList.
                    request.FieldID = "1001176";
                    request.ViewID = "1000053";
                    request.FilterCompanyID = companyID;
                    request.SelectString = "";

                    request.FilterString = "";

                    request.SortString = "";

                    request.IsDistinct = "false";
                    // Like the search, no page index is sent, only PageSize 50.
                    request.PageNumber = "";
                    request.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");


                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(authResponse);
                    }

                }
            }
            catch (Exception ex)
            {

            }

            return picklistDataobject;
        }
        #endregion

        #region To Get SaleOrder[D] value

        /// <summary>
        /// To Get SaleOrder[D] value
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="propertyStringValue"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public async Task<SetPropertyPicklistList> SetSaleOrderValueforPickedby(string authenticationToken, string managerKey, string propertyStringValue,string guid)
        {
            // Applies one SetProperty action that writes propertyStringValue into the document's
            // CreateFrom property; the document is named only by guid, with EntityID left empty.
            SetPropertyPicklistList picklistDataobject = new SetPropertyPicklistList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    
                    request.AuthenticationToken = authenticationToken.Trim(); 
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "SaleAllocationReqDocument";
                    request.EntityID = "";
                    request.EntityViewID = "1000053";
                    // ActionType, PropertyName and PropertyStringValue form the shape shared by
                    // the three property setters here, which differ in PropertyName and, for the
                    // quantity setter, in EntityType and the relation fields.
                    request.ActionType = "SetProperty";
                    request.PropertyName = "CreateFrom";
                    request.PropertyStringValue = propertyStringValue;
                    // guid is trimmed while propertyStringValue is sent as given; a null guid
                    // makes Trim throw and the empty result is returned.
                    request.Guid = guid.Trim();
                    request.ParentGuid = "";
                    request.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey+";AWSELB=" + userinfoRowItem.AWSELB??"");


                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        // The apply reply replaces the empty object only on a success status with
                        // a parsable body.
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyPicklistList>(authResponse);
                       
                    }

                }
            }
            catch (Exception ex)
            {

            }

            return picklistDataobject;
        }
        #endregion

        #region To Get Pickedby List

        /// <summary>
        /// To Get Pickedby List
        /// </summary>
        /// <param name="authenticationToken"></param>
        /// <param name="managerKey"></param>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async Task<SaleOrderListforNewPickList> GetPickedbyListinPickList(string authenticationToken, string managerKey, long companyID)
        {
            // Local result, so any failure returns a new empty list.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    // Same request as GetSalesOrderListinPickList except for this FieldID.
                    request.FieldID = "355635";
                    request.ViewID = "1000053";
                    request.FilterCompanyID = companyID;
                    request.SelectString = "";

                    request.FilterString = "";

                    request.SortString = "";

                    request.IsDistinct = "false";
                    request.PageNumber = "";
                    request.PageSize = "50";

                    var url = AppSetting.apiURL + "dms/Query";


                    // The content is built before the cookie header is added; the order does not
                    // matter because the header is set on the client, not on the content.
                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, 
                        
                        content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(authResponse);
                    }

                }
            }
            catch (Exception ex)
            {

            }

            return picklistDataobject;
        }
        #endregion

        #region To Save the data of pickedby
        /// <summary>
        /// Writes a contact id into RequestingContactID on the document named by guid, through the
        /// same dms/apply SetProperty shape as SetSaleOrderValueforPickedby.
        /// </summary>
        public async Task<SetPropertyPicklistList> SetPickedbyValueData(string authenticationToken, string managerKey, long propertyStringValue, string guid)
        {
            SetPropertyPicklistList picklistDataobject = new SetPropertyPicklistList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "SaleAllocationReqDocument";
                    request.EntityID = "";
                    request.EntityViewID = "1000053";
                    request.ActionType = "SetProperty";
                    request.PropertyName = "RequestingContactID";
                    // Because the parameter is a long, it is serialized as a JSON number, whereas
                    // the other setters send PropertyStringValue as a JSON string; for example 42
                    // goes out as 42, not "42".
                    request.PropertyStringValue = propertyStringValue;
                    // Trim on a null guid throws, and the catch returns the empty result created
                    // above.
                    request.Guid = guid.Trim();
                    request.ParentGuid = "";
                    request.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";


                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyPicklistList>(authResponse);

                    }
                }
            }
            catch (Exception ex)

            {

            }

            return picklistDataobject;
        }
        #endregion

        /// <summary>
        /// Sends the action named by AppSetting.pickedbyActionType against the document identified
        /// by guid, with entity type and view also read from AppSetting; no property name or value
        /// is sent.
        /// </summary>
        public async Task<SetPropertyPicklistList> DataSaveInNewPickList(string authenticationToken, string managerKey, string guid)
        {
            SetPropertyPicklistList saveObject = new SetPropertyPicklistList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    // These three values come from settings, so changing what this save does means
                    // changing AppSetting, not this method.
                    request.EntityType = AppSetting.pickedbyEntityType;
                    request.EntityID = "";
                    request.EntityViewID = AppSetting.pickedbyEntityViewID;
                    request.ActionType = AppSetting.pickedbyActionType;
                    // A null guid throws here, and the catch returns the empty saveObject.
                    request.Guid = guid.Trim();
                    request.ParentGuid = "";
                    request.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";

                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                   var response = await client.PostAsync(url, content);
                      

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        // Replaces the empty saveObject only when the status is a success and the
                        // body parses.
                        saveObject = JsonConvert.DeserializeObject<SetPropertyPicklistList>(authResponse);

                    }



                  
                }
            }

            catch (Exception ex)

            {

            }

            return saveObject;
        }


        #region Get Information By ListItemID
        /// <summary>
        /// Loads an existing SaleAllocationReqDocument by its numeric entityID through Dms/Update
        /// with view 1000056, storing the reply in newPicklistobject as GetInfoForNewPickList does.
        /// </summary>
        public async Task<NewPicklist> GetInformationByListItemID(string authenticationToken, string managerKey, long companyID,long entityID)
        {
            try
            {
                
                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                // Reset after the user lookup, with the same effect as in GetInfoForNewPickList: a
                // lookup exception returns the earlier object, any later failure an empty one.
                newPicklistobject = new NewPicklist();

                using (var handler = new HttpClientHandler() { UseCookies = false })

                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    request.EntityType = "SaleAllocationReqDocument";
                    // entityID is a long, so it is sent as a JSON number, while the Create call
                    // sends "0" as a string.
                    request.EntityID = entityID;
                    request.CompanyID = companyID;
                    request.EntityViewID = "1000056";

                    var url = AppSetting.apiURL + "Dms/Update";


                    // Serialized into a local first; the body is the same kind of JSON the other
                    // methods build inline.
                    var serializeContent = JsonConvert.SerializeObject(request);

                    var content = new StringContent(serializeContent);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);



                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        newPicklistobject = JsonConvert.DeserializeObject<NewPicklist>(authResponse);
                    }
                }
            }

            catch (Exception ex)
            {

            }

            return newPicklistobject;
        }
        #endregion

        #region To Set Value For Picked Qty
        /// <summary>
        /// Sets Qty on one line row under a parent document, so besides the row's guid it sends the
        /// parent's guid and a relation name.
        /// </summary>
        public async Task<SetPropertyPicklistList> SetValueforPickedQTY(string authenticationToken, string managerKey,string propertyStringValue,string ParentGUid,string rowGuID)
        {
            SetPropertyPicklistList qtyObject = new SetPropertyPicklistList();
            try
            {

                UserInfo userinfoRowItem = ANLoginManager.getInstance().GetLastLoggedUser();

                using (var handler = new HttpClientHandler() { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    dynamic request = new ExpandoObject();
                    
                    request.AuthenticationToken = authenticationToken.Trim();
                    request.ManagerKey = managerKey.Trim();
                    // Targets the line entity SaleRequisitionLines rather than the document type
                    // used by the other setters.
                    request.EntityType = "SaleRequisitionLines";
                    request.EntityID = "";
                    request.EntityViewID = "1000053";
                    request.ActionType = "SetProperty";
                    request.PropertyName = "Qty";
                    // The quantity travels as a string, for example "5"; no parsing or range check
                    // is done here.
                    request.PropertyStringValue = propertyStringValue;
                    // rowGuID is not trimmed, unlike ParentGUid, and a null value is serialized as
                    // JSON null instead of throwing.
                    request.Guid = rowGuID;
                    // A null ParentGUid throws at Trim, and the empty qtyObject is returned.
                    request.ParentGuid = ParentGUid.Trim();
                    // RelationName is set to the same value as EntityType; the other setters leave
                    // both ParentGuid and RelationName empty.
                    request.RelationName = "SaleRequisitionLines";

                    var url = AppSetting.apiURL + "dms/apply";


                    var content = new StringContent(JsonConvert.SerializeObject(request));

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfoRowItem.CookiesAuthenticationToken + "; SessionKey=" + userinfoRowItem.SessionKey + ";AWSELB=" + userinfoRowItem.AWSELB??"");

                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var authResponse = await response.Content.ReadAsStringAsync();

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistList>(authResponse);

                    }

                }
            }
            catch (Exception ex)
            {

            }

            // On any failure this is still the new SetPropertyPicklistList created at the start of
            // the method.
            return qtyObject;
        }
        #endregion

    }
}
