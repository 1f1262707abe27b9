/*
 * Fetches a list by posting a JSON query, built from the caller's token, manager key and company
 * ID, to the remote query endpoint, with cookies taken from the last logged-in user. A success
 * response body is deserialized into the result. A failure status or any exception leaves the
 * empty object created at the start as the return value.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetOperartorList(string authenticationToken, string managerKey, long companyID)
        {
            // Created before the try so every path, including a caught exception, returns an
            // instance.
            StockPointListforNewSale placeofSupplyobject = new StockPointListforNewSale();
            try
            {
                // Cookie values come from the stored user, not the parameters; a missing user
                // makes the header line throw, ending in the empty result.
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is turned off so the Cookie header added by hand is sent as
                // written.
                using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    dynamic dynObj = new ExpandoObject();
                    // Trim throws on a null token or key, which is caught and yields the empty
                    // result.
                    dynObj.AuthenticationToken = authenticationToken.Trim();
                    dynObj.ManagerKey = managerKey.Trim();
                    dynObj.FieldID = ("1001710");
                    dynObj.ViewID = "1000011";
                    dynObj.FilterCompanyID = companyID;
                    dynObj.SelectString = "";
                    dynObj.FilterString = "";
                    dynObj.SortString = "";
                    dynObj.IsDistinct = "false";
                    dynObj.PageNumber = "";
                    // Requests at most 50 rows, with empty select, filter and sort strings.
                    dynObj.PageSize = "50";

                    string api = AppSetting.apiURL + "dms/Query";
                    var json = JsonConvert.SerializeObject(dynObj);
                    var httpContent = new StringContent(json);

                    client.DefaultRequestHeaders.Add("Cookie", ("AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB) ?? "");

                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(api, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var ResponseMessage = await response.Content.ReadAsStringAsync();
                        placeofSupplyobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(ResponseMessage);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return placeofSupplyobject;
        }
    }
}
