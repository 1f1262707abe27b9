/*
 * Fetches sales-return data from a remote dms API: one method posts a paged query for the list,
 * the other posts a create request for a new sales-return requisition. Both read the last
 * logged-in user for cookie values, build the JSON body with an ExpandoObject, send it with a
 * hand-built Cookie header, and deserialize a successful reply into a class field that they then
 * return. Exceptions are swallowed, so callers get whatever that field holds, normally a freshly
 * reset empty object.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
	public partial class SalesReturnBAL
	{
        /// <summary>
        /// Returns one page of the list; currentPageNo goes out as PageNumber with a fixed page
        /// size of 50.
        /// </summary>
        public async Task<DispatchList> GetSalesReturnList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                UserInfo objUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Reset before any request so a failed or non-success call returns an empty
                // DispatchList instead of the previous page's result.
                dispatchObject = new DispatchList();
                // With UseCookies off the handler has no cookie container, which lets the manually
                // added Cookie header below reach the server.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic jsonKey = new ExpandoObject();
                    jsonKey.AuthenticationToken = authenticationToken.Trim();
                    jsonKey.ManagerKey = managerKey.Trim();
                    jsonKey.FieldID = "";
                    jsonKey.ViewID = "1000043";
                    jsonKey.FilterCompanyID = companyID;
                    jsonKey.SelectString = "";
                    jsonKey.FilterString = "";
                    jsonKey.SortString = "";
                    jsonKey.IsDistinct = "false";
                    jsonKey.PageNumber = currentPageNo;
                    // PageSize and IsDistinct are sent as JSON strings while PageNumber is sent as
                    // a number.
                    jsonKey.PageSize = "50";

                    string uri = AppSetting.apiURL + "dms/Query";
                    string jsonContent = JsonConvert.SerializeObject(jsonKey);
                    var content = new StringContent(jsonContent);
                    // Builds text such as "AuthenticationToken=a; SessionKey=b;AWSELB=c"; a null
                    // part becomes empty text through string concatenation.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUserInfo.CookiesAuthenticationToken
                    + "; "
                    + "SessionKey=" + objUserInfo.SessionKey + ";" + "AWSELB=" + objUserInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(uri, content);
                    // A non-success status is not reported; the caller just sees the empty object.
                    if (response.IsSuccessStatusCode)
                    {

                        var responseString = await response.Content.ReadAsStringAsync();
                        // If the body is the JSON literal null, the deserializer returns null and
                        // so does this method.
                        dispatchObject = JsonConvert.DeserializeObject<DispatchList>(responseString);

                    }
                }
            }
            catch (Exception error)
            {
            }
            return dispatchObject;
        }
        public async Task<NewDispatchlist> GetInfoForNewSalesReturn(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo objUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Same reset as in the list method, so failures yield an empty NewDispatchlist.
                newDispatchlist = new NewDispatchlist();
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic jsonKey = new ExpandoObject();
                    jsonKey.AuthenticationToken = authenticationToken.Trim();
                    jsonKey.ManagerKey = managerKey.Trim();
                    jsonKey.EntityType = "SaleReturnRequisitionDocument";
                    jsonKey.EntityID = "0";
                    jsonKey.CompanyID = companyID;
                    jsonKey.EntityViewID = "1000044";

                    string uri = AppSetting.apiURL + "Dms/Create";
                    string jsonContent = JsonConvert.SerializeObject(jsonKey);
                    var content = new StringContent(jsonContent);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUserInfo.CookiesAuthenticationToken
                    + "; "
                    + "SessionKey=" + objUserInfo.SessionKey + ";" + "AWSELB=" + objUserInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(uri, content);
                    // Only a success status replaces the empty object with the server's reply.
                    if (response.IsSuccessStatusCode)
                    {

                        var responseString = await response.Content.ReadAsStringAsync();
                        newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(responseString);

                    }
                }
            }
            catch (Exception error)
            {
            }
            return newDispatchlist;
        }
    }
}
