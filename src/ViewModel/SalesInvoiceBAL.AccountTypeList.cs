/*
 * Fetches an account type list for one company by posting a JSON query to the configured API's
 * dms/Query endpoint and deserializing the reply into an InvoiceTableList. The caller's token and
 * manager key go in the body, and the last logged-in user's session values go in a Cookie header.
 * Any exception or unsuccessful status leaves the caller with an empty InvoiceTableList instead of
 * an error.
 */
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        /// <summary>
        /// Created This Method For Getting Account Type List ...
        /// </summary>
        public async Task<InvoiceTableList> GetAccountTypeList(
            string authenticationToken, string managerKey,
            long companyID)
        {
            // Created up front so every path, including the catch, returns a non-null object.
            InvoiceTableList tablelistObject = new InvoiceTableList();
            try
            {
                // Supplies the session values for the Cookie header below; a null user fails there
                // and ends in the catch.
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are turned off on the handler so the hand-built Cookie header is sent as
                // written.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new System.Dynamic.ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.FieldID = "7014";
                    payload.ViewID = "1000038";
                    payload.FilterCompanyID = companyID;
                    payload.SelectString = "";
                    payload.FilterString = "";
                    payload.SortString = "";
                    payload.IsDistinct = "false";
                    payload.PageNumber = "";
                    // Every value is sent as a string except FilterCompanyID, which serializes as
                    // a JSON number.
                    payload.PageSize = "50";
                    string url = CommonMethods.AppSetting.apiURL + "dms/Query";
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
                    StringContent stringContent = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB??"");
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, stringContent);
                    // On a non-success status the body is not read and the empty object is
                    // returned.
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        tablelistObject = Newtonsoft.Json.JsonConvert.DeserializeObject<InvoiceTableList>(jsonString);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return tablelistObject;
        }
    }
}
