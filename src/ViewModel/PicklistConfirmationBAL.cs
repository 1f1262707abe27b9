/*
 * Fetches picklist data for a company by posting JSON requests to the DMS API: a Create call that
 * returns a PicklistConfirmation, and a Query call that returns a SaleOrderListforNewPickList.
 * Each call builds a fresh HttpClient, sends session cookies taken from the last logged-in user,
 * and deserializes a successful response body. Both methods swallow exceptions and return a
 * default object instead of throwing.
 */
using Android.App;
using Android.Util;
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
    public partial class PicklistConfirmationBAL
    {
        public SalesOrderList tableObject;
        /// <summary>
        /// Holds the result of GetInfoForPicklistConfirmation; each call resets it to a new empty
        /// instance before sending the request.
        /// </summary>
        public PicklistConfirmation newPicklistobject;

        /// <summary>
        /// Posts a Create request for entity type CustomEntity112 with EntityID "0" against view
        /// 1000060, and returns the deserialized response.
        /// </summary>
        public async Task<PicklistConfirmation> GetInfoForPicklistConfirmation(string authenticationToken,string managerKey,long companyID)
        {
            
            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                newPicklistobject = new PicklistConfirmation();
                // With UseCookies off, the handler sends the hand-built Cookie header added below
                // instead of ignoring it in favour of its own cookie container.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    // The ExpandoObject serializes to a flat JSON object whose keys are exactly
                    // the property names assigned here, so renaming one changes the request the
                    // server receives.
                    dynamic ActionParameters = new ExpandoObject();
                    ActionParameters.AuthenticationToken = authenticationToken.Trim();
                    ActionParameters.ManagerKey = managerKey.Trim();
                    ActionParameters.EntityType = "CustomEntity112";
                    ActionParameters.EntityID = "0";
                    ActionParameters.CompanyID = companyID;
                    ActionParameters.EntityViewID = "1000060"; //sales order view
                    string url = AppSetting.apiURL + "Dms/Create";
                    var stirngPayload = JsonConvert.SerializeObject(ActionParameters);
                    var content = new StringContent(stirngPayload);
                    // Cookie values come from the stored UserInfo, so a user must have logged in
                    // first; if GetLastLoggedUser returns null, the exception is caught and the
                    // method returns the empty object.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response;
                     response = await client.PostAsync(url, content);

                    // On a non-success status the empty PicklistConfirmation created above is
                    // returned unchanged.
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        newPicklistobject = JsonConvert.DeserializeObject<PicklistConfirmation>(jsonString);
                    }


            }

            }
            catch (Exception exception)
            {
            }

            // If an exception is thrown before newPicklistobject is reset, the method returns that
            // field's value from the previous call.
            return newPicklistobject;
        }
        /// <summary>
        /// Posts a Query request for field 1000575 on view 1000060, filtered by company, and
        /// returns the deserialized list.
        /// </summary>
        public async Task<SaleOrderListforNewPickList> GetStockPointList(string authenticationToken, string managerKey, long companyID)
        {
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();
            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {

                    dynamic ActionParameters = new ExpandoObject();
                    ActionParameters.AuthenticationToken = authenticationToken.Trim();
                    ActionParameters.ManagerKey = managerKey.Trim();
                    // These IDs are strings and serialize as JSON strings, while FilterCompanyID
                    // is a long and serializes as a JSON number.
                    ActionParameters.FieldID = "1000575";
                    ActionParameters.ViewID = "1000060"; //sales order view
                    ActionParameters.FilterCompanyID = companyID;
                    ActionParameters.SelectString = "";
                    ActionParameters.FilterString = "";
                    ActionParameters.SortString = "";
                    ActionParameters.IsDistinct = "false";
                    ActionParameters.PageNumber = "";
                    // PageSize and IsDistinct are sent as strings ("50", "false"), not as a JSON
                    // number and boolean.
                    ActionParameters.PageSize = "50";
                    string url = AppSetting.apiURL + "Dms/Query";
                    var stirngPayload = JsonConvert.SerializeObject(ActionParameters);
                    var content = new StringContent(stirngPayload);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response;
                    response = await client.PostAsync(url, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(jsonString);
                    }

                }
            }
            catch (Exception ex)
            {
            }

            // Returns an empty SaleOrderListforNewPickList when the status is not a success or any
            // step throws.
            return picklistDataobject;
        }


    }
}
