/*
 * Fetches the invoice type list by posting a JSON query to the "dms/Query" endpoint and
 * deserializing the reply into an InvoiceTableList. The request body carries the caller's token,
 * manager key and company ID. The Cookie header is built from the last logged-in user's session
 * values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {


        /// <summary>
        /// Get the Invoice Type List From the API
        /// </summary>
        /// <returns></returns>
        public async Task<InvoiceTableList> GetInvoiceTypeList(string authenticationToken, string managerKey, long companyID)
        {
            // Starts as an empty list, so callers get a non-null object when the request fails,
            // returns a non-success status or throws.
            InvoiceTableList tablelistObject = new InvoiceTableList();
            try
            {
                UserInfo lastLoginUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is off so the Cookie header added to the default request headers
                // below is sent exactly as built.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    // Property names on this dynamic object become the JSON keys; the field and
                    // view IDs are fixed, and PageSize asks for 50 rows.
                    dynamic item = new System.Dynamic.ExpandoObject();
                    item.AuthenticationToken = authenticationToken.Trim();
                    item.ManagerKey = managerKey.Trim();
                    item.FieldID = "422398";
                    item.ViewID = "1000038";
                    item.FilterCompanyID = companyID;
                    item.SelectString = "";
                    item.FilterString = "";
                    item.SortString = "";
                    item.IsDistinct = "false"; ;
                    item.PageNumber = "";
                    item.PageSize = "50";
                    var url = AppSetting.apiURL + "dms/Query";
                    var json = JsonConvert.SerializeObject(item);
                    var itemquery = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoginUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoginUser.SessionKey + ";" + "AWSELB=" + lastLoginUser.AWSELB??"");
                    itemquery.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, itemquery);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        // Only a success status reaches deserialization; otherwise the empty list
                        // from the start is kept.
                        tablelistObject = JsonConvert.DeserializeObject<InvoiceTableList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Any exception, such as one from a null token or a null last user, is swallowed, and
            // execution falls through to here.
            return tablelistObject;

        }

    }
}
