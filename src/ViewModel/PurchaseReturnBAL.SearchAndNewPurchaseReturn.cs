/*
 * Both methods post a JSON payload to the configured API and deserialize the reply. Each sends the
 * cookies of the last logged-in user from ANLoginManager. The search method asks the query
 * endpoint for view 1000082, filtered by a keyword. The other asks the create endpoint for a
 * purchase return requisition document. Neither throws: on an error status or any exception, the
 * caller gets an empty object instead of server data.
 */
using System;
using System.Dynamic;
using System.Text;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;



namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        /// <summary>
        /// Matches the keyword anywhere in DocName, BillingTypeName or Status and asks for 50 rows.
        /// A blank SalesOrderList is returned if the call fails.
        /// </summary>
        public async Task<SalesOrderList> GetPurchaseReturnListBasedOnSearchKey(string authenticationToken, string managerKey, string searchKeyword, long companyID)
        {
            SalesOrderList searchResult = new SalesOrderList();
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                  // With UseCookies off, the handler has no cookie container, so the Cookie header
                  // added by hand below is sent as written.
                  HttpClientHandler handler = new HttpClientHandler()
                  {
                      UseCookies = false
                  };
                  using (var client = new HttpClient(handler))
                  {
                      // A null keyword becomes empty, which gives the pattern '%%' and matches
                      // every row. Single quotes are doubled so the text stays inside the quoted
                      // pattern: O'Neil becomes O''Neil.
                      string safeKeyword = (searchKeyword ?? "").Replace("'", "''");
                      dynamic payload = new ExpandoObject();
                      payload.AuthenticationToken = authenticationToken.Trim();
                      payload.ManagerKey = managerKey.Trim();
                      payload.FieldID = "";
                      payload.ViewID = "1000082";
                      payload.FilterCompanyID = companyID;
                      payload.SelectString = "";
                      // With keyword "PR" this yields DocName like '%PR%' OR BillingTypeName like
                      // '%PR%' OR Status like '%PR%'.
                      payload.FilterString = "DocName like '%" + safeKeyword + "%' OR BillingTypeName like '%" + safeKeyword + "%' OR Status like '%" + safeKeyword + "%'";
                      payload.SortString = "";
                      payload.IsDistinct = "false";
                      payload.PageNumber = "";
                      payload.PageSize = "50";

                      var url = AppSetting.apiURL + "dms/Query";
                      dynamic itemObj = JsonConvert.SerializeObject(payload);
                      var content = new StringContent(itemObj, Encoding.UTF8, "application/json");
                      // If no user is stored, reading its values throws. The catch block then
                      // swallows it, and the empty result is returned.
                      client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB);
                      content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                      HttpResponseMessage response = await client.PostAsync(url, content);
                      // On an error status the body is not read, so the caller receives the blank
                      // list made at the start.
                      if (response.IsSuccessStatusCode)
                      {
                          string stringData = await response.Content.ReadAsStringAsync();
                          searchResult = JsonConvert.DeserializeObject<SalesOrderList>(stringData);
                      }
                  }
                }

            catch (Exception ex)
            {
            }

            return searchResult;
        }


        /// <summary>
        /// The fetched NewSaleOrder is stored in the instance member newSaleOrderObject and also
        /// returned. Other code on this instance can therefore read the latest result.
        /// </summary>
        public async Task<NewSaleOrder> GetInfoForNewPurchaseReturn(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                // Resetting the member here means a failed request returns a blank object, not the
                // result of an earlier call. If the user lookup above throws, the member keeps its
                // earlier value.
                newSaleOrderObject = new NewSaleOrder();
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "PurchaseRetRequisitionDocument";
                    payload.EntityID = "0";
                    payload.CompanyID = companyID;
                    payload.EntityViewID = "1000081";
      
                    var url = AppSetting.apiURL + "Dms/Create";
                    dynamic itemObj = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(itemObj, Encoding.UTF8, "application/json");
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {                        
                            string stringData = await response.Content.ReadAsStringAsync();
                            newSaleOrderObject = JsonConvert.DeserializeObject<NewSaleOrder>(stringData);
                    }
                }

            }

            catch (Exception ex)
            {
            }

            // This is the shared member, not a local, so its value also stays on the instance
            // after the method returns.
            return newSaleOrderObject;
        }



            
    }
}
