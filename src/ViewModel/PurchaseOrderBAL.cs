/*
 * Fetches one page of purchase orders from the remote query endpoint. It builds a JSON request
 * from the caller's token, manager key, company and page number, adds session cookies from the
 * last logged-in user, and POSTs the request. On a success status the response body is
 * deserialized into the result. Otherwise, or if any step throws, the caller gets the empty list
 * created at the start; the result is also kept in the public tableObject field.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using MelvoBex.Utils;
using MelvoBex.Models;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using MelvoBex.CommonMethods;

namespace MelvoBex.ViewModel
{
   public partial class PurchaseOrderBAL
    {
        /// <summary>
        /// Holds the latest result of GetPurchaseOrderList and is replaced on every call.
        /// </summary>
        public SalesOrderList tableObject;
        public NewSaleOrder newSaleOrderObject;

        /// <summary>
        /// Never throws, because every failure is caught; currentPageNo picks which page of 50 rows
        /// the server returns.
        /// </summary>
        public async Task<SalesOrderList> GetPurchaseOrderList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                
                // The Cookie header below dereferences this user, so a null result throws and ends
                // in the empty list.
                var userInfoModel = ANLoginManager.getInstance().GetLastLoggedUser();

                // Reset before the request so that a failed call returns an empty list rather than
                // the previous page.
                tableObject = new SalesOrderList();
                HttpClientHandler handler = new HttpClientHandler();
                // With cookie handling off, the manually added Cookie header is sent as written.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic listObject = new System.Dynamic.ExpandoObject();
                    // Trim drops stray whitespace; a null token or key throws here and yields the
                    // empty result.
                    listObject.AuthenticationToken = authenticationToken.Trim();
                    listObject.ManagerKey = managerKey.Trim();
                    listObject.FieldID = "";
                    listObject.ViewID = "1000009";
                    listObject.FilterCompanyID = companyID;                    
                    listObject.SelectString = "";
                    listObject.FilterString = "";
                    listObject.SortString = "";
                    listObject.IsDistinct = "false";
                    listObject.PageNumber = currentPageNo;
                    listObject.PageSize = "50";

                    string path = AppSetting.apiURL + "dms/Query";
                    
                    var json = JsonConvert.SerializeObject(listObject);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfoModel.CookiesAuthenticationToken + "; SessionKey=" + userInfoModel.SessionKey +";AWSELB="+userInfoModel.AWSELB??"");
                    // StringContent defaults to text/plain, so the type is set to JSON for the
                    // server.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");// CONTENT-TYPE header

                    var response = await client.PostAsync(path, content);

                    if (response.IsSuccessStatusCode)
                    {
                        
                        var responseContent = await response.Content.ReadAsStringAsync();
                        tableObject = JsonConvert.DeserializeObject<SalesOrderList>(responseContent);

                    }
                }
            }
            catch (Exception ex)
            {
            }

            // This is either the deserialized page or the empty list from the start of the call.
            return tableObject;
        }
    }
}
