/*
 * Builds JSON requests for a report web API, posts them over HTTP and returns the deserialized
 * reply, or an empty default object when a request fails. Every method follows the same path. It
 * reads the last logged-in user from ANLoginManager for cookie values and fills an ExpandoObject
 * payload with the trimmed token and manager key plus fixed entity or view identifiers. It then
 * serializes the payload with Json.NET, posts it to AppSetting.apiURL joined with Dms/Create,
 * Dms/Query or Dms/apply, and reads the body only on a success status. Each call creates and
 * disposes its own handler and client; the only state kept between calls is the public
 * newPicklistobject field. The three Set methods address an existing record by the guid passed in,
 * using the same EntityType and EntityViewID as the create request.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    /// <summary>
    /// Groups the report requests; apart from the two public fields it keeps no state, and every
    /// method needs ANLoginManager to already hold a logged-in user because the Cookie header is
    /// built from that user.
    /// </summary>
    public class ReportBAL
    {
        public SalesOrderList tableObject;
        /// <summary>
        /// Holds the result of the latest GetInfoForFVRReport call; that method resets it before
        /// sending and returns it, so callers can also read it after awaiting the call.
        /// </summary>
        public PicklistConfirmation newPicklistobject;
        /// <summary>
        /// Posts a create request for EntityType CustomEntity180 with EntityID "0" and view
        /// 1010307, and returns the deserialized PicklistConfirmation. Unlike the other methods it
        /// returns the field rather than a local, so an exception thrown before the field is reset
        /// returns whatever the previous call left there, or null on a new instance.
        /// </summary>
        public async Task<PicklistConfirmation> GetInfoForFVRReport(string authenticationToken,
                                                         string managerKey, long companyID)
        {
            try
            {
                // Read first so the Cookie header can be built; if this returns null, the header
                // concatenation below throws and control goes to the catch.
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Reset here so a non-success status or a later exception returns an empty object
                // instead of the previous call's result.
                newPicklistobject = new PicklistConfirmation();

                HttpClientHandler clientHandler = new HttpClientHandler();
                // Turns off the handler's cookie container so the session cookies go out only
                // through the Cookie header added to DefaultRequestHeaders below.
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    // ExpandoObject lets the payload be built as ad hoc properties; Json.NET
                    // writes it as a plain JSON object with keys in assignment order, for example
                    // {"AuthenticationToken":"t","ManagerKey":"k","EntityType":"CustomEntity180",...}.
                    dynamic newFVRobject = new ExpandoObject();
                    // A null token throws on Trim and ends in the catch, which returns the freshly
                    // reset empty object.
                    newFVRobject.AuthenticationToken = authenticationToken.Trim();
                    newFVRobject.ManagerKey = managerKey.Trim();
                    newFVRobject.EntityType = "CustomEntity180";
                    newFVRobject.EntityID = "0";
                    // CompanyID goes out as a JSON number, while EntityID and EntityViewID are
                    // sent as strings.
                    newFVRobject.CompanyID = companyID;
                    newFVRobject.EntityViewID = "1010307";

                    // The path is appended directly to apiURL, so apiURL has to end with a
                    // separator for the URL to be well formed.
                    string url = AppSetting.apiURL + "Dms/Create";

                    var json = JsonConvert.SerializeObject(newFVRobject);

                    // StringContent defaults to text/plain with UTF-8; the Content-Type is
                    // replaced with application/json before posting.
                    var content = new StringContent(json);

                    // Joins the stored session values into one string, for example
                    // AuthenticationToken=a; SessionKey=b;AWSELB=c. These come from UserInfo,
                    // separate from the authenticationToken argument sent in the body.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    // Awaited without a cancellation token, so a stalled request runs until the
                    // HttpClient default timeout, whose exception ends in the catch.
                    var response = await client.PostAsync(url, content);
                    // On a non-success status the body is not read and the empty object set above
                    // is returned.
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        // A body of literal JSON null makes this null, so the returned value can
                        // be null even though it starts non-null.
                        newPicklistobject = JsonConvert.DeserializeObject<PicklistConfirmation>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Reached on every path; errors raised inside the try block never fault the returned
            // task.
            return newPicklistobject;
        }

        /// <summary>
        /// Queries view 1010307 through Dms/Query for field 1003038 and returns up to 200 rows as
        /// SaleOrderListforNewPickList.
        /// </summary>
        public async Task<SaleOrderListforNewPickList> GetCustomerList(string authenticationToken,
                                                                 string managerKey, long companyID)
        {
            // Created before the try, so any caught exception or non-success status returns this
            // empty object instead of null.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    // GetCNSummaryList sends the same query shape with view 1010349, an empty
                    // FieldID and a name filter.
                    payload.FieldID = "1003038";
                    payload.ViewID = "1010307";
                    payload.FilterCompanyID = companyID;
                    // Select, filter and sort are sent as empty strings, and the paging values are
                    // strings too, so PageSize appears as "200" in the JSON, not as a number.
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "200";

                    // Query requests go to Dms/Query, the create request to Dms/Create, and the
                    // property and action requests to Dms/apply.
                    string url = AppSetting.apiURL + "Dms/Query";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    // The header is added on a client created for this call only, so it cannot
                    // accumulate across calls.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        // Json.NET ignores JSON members it cannot map by default, and fields
                        // missing from the reply keep their default values instead of failing the
                        // call.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }

        /// <summary>
        /// Sends a SetProperty action to Dms/apply that sets ContactCode on the CustomEntity180
        /// record identified by guid in view 1010307, and returns the server's
        /// SetPropertyPicklistConfirmation.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetCustomerList(string authenticationToken,
                                                                        string managerKey, long propertyValue, string guid)
        {
            // Default returned when the request throws or gets a non-success status.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity180";
                    // EntityID is empty here; the record is addressed by Guid instead.
                    payload.EntityID = "";
                    payload.EntityViewID = "1010307";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "ContactCode";
                    // propertyValue is a long, so despite the key name it is written as a JSON
                    // number: 42 becomes "PropertyStringValue":42.
                    payload.PropertyStringValue = propertyValue;
                    // A null guid throws on Trim, and the method returns the empty confirmation
                    // created above.
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    string url = AppSetting.apiURL + "Dms/apply";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        // Replaces the default only when the status is successful; a literal null
                        // body yields null here.
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }

        /// <summary>
        /// Same request as SetCustomerList except that PropertyName is DateRange; the long
        /// propertyValue also goes out as a JSON number, and a null guid or token likewise ends in
        /// the catch with the empty confirmation returned.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetDateRange(string authenticationToken,
                                                                 string managerKey, long propertyValue, string guid)
        {
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity180";
                    payload.EntityID = "";
                    payload.EntityViewID = "1010307";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "DateRange";
                    payload.PropertyStringValue = propertyValue;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    string url = AppSetting.apiURL + "Dms/apply";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }

        /// <summary>
        /// Runs a StoreAction with ActionId 1010746 on the record identified by guid instead of
        /// setting a property, and returns the confirmation. It differs from the two SetProperty
        /// requests by sending EntityID "0" and neither PropertyName nor PropertyStringValue.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetGenerateData(string authenticationToken,
                                                           string managerKey, string guid)
        {
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity180";
                    payload.EntityID = "0";
                    payload.EntityViewID = "1010307";
                    // ActionId and ActionType together take the place of the PropertyName and
                    // PropertyStringValue pair sent by SetCustomerList and SetDateRange.
                    payload.ActionId = "1010746";
                    payload.ActionType = "StoreAction";
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";


                    // Same Dms/apply endpoint as the property requests; the ActionType in the body
                    // tells the two request kinds apart.
                    string url = AppSetting.apiURL + "Dms/apply";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(res);
                    }
                }

            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }

        /// <summary>
        /// Queries view 1010349 through Dms/Query, filtered by a contact name substring, and
        /// returns up to 200 rows in the same SaleOrderListforNewPickList type as GetCustomerList.
        /// </summary>
        public async Task<SaleOrderListforNewPickList> GetCNSummaryList(string authenticationToken,
                                                                 string managerKey, long companyID, string searchKeyword)
        {
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "";
                    payload.ViewID = "1010349";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    // Builds a LIKE condition around the keyword and doubles any single quote so
                    // it stays inside the literal: it's becomes ContactName like '%it''s%'. With a
                    // null keyword, the null-conditional gives null and concatenation turns it
                    // into ContactName like '%%'.
                    payload.FilterString = "ContactName like '%" + searchKeyword?.Replace("'", "''") + "%'";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "200";

                    string url = AppSetting.apiURL + "Dms/Query";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        // Same handling as GetCustomerList: the empty default stays unless the
                        // status is successful.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }

        //---------Sale Report Chart --------
        public async Task<SaleReportChart> GetSaleValueChartList(string authenticationToken,
                                                           string managerKey, long companyID)
        {
            // GetSaleValueChartList queries view 1010348 with no filter and a page size of 50;
            // this empty SaleReportChart is returned unchanged on a non-success status or any
            // caught exception.
            SaleReportChart saleChartDataobject = new SaleReportChart();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "";
                    payload.ViewID = "1010348";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Both chart queries use a page size of 50, against 200 for the list queries;
                    // PageNumber stays empty as elsewhere.
                    payload.PageSize = "50";


                    string url = AppSetting.apiURL + "Dms/Query";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        // GetSaleCountChartList deserializes into this same SaleReportChart type,
                        // so the object alone does not show which view produced it.
                        saleChartDataobject = JsonConvert.DeserializeObject<SaleReportChart>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return saleChartDataobject;
        }

        /// <summary>
        /// Same request as GetSaleValueChartList except for ViewID 1010347; both return
        /// SaleReportChart, so a caller has to keep track of which call produced a given result.
        /// </summary>
        public async Task<SaleReportChart> GetSaleCountChartList(string authenticationToken,
                                                string managerKey, long companyID)
        {
            SaleReportChart saleChartDataobject = new SaleReportChart();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "";
                    payload.ViewID = "1010347";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    payload.PageSize = "50";


                    string url = AppSetting.apiURL + "Dms/Query";

                    var json = JsonConvert.SerializeObject(payload);

                    var content = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var res = await response.Content.ReadAsStringAsync();
                        saleChartDataobject = JsonConvert.DeserializeObject<SaleReportChart>(res);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the deserialized chart, null for a literal null body, or the empty default;
            // exceptions from the request never leave this method.
            return saleChartDataobject;
        }
    }
}
