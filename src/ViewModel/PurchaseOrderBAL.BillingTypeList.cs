/*
 * Fetches a list by POSTing a JSON query to the "dms/Query" endpoint and deserializing the reply
 * into a StockPointListforNewSale. The caller's token and manager key go in the request body. The
 * last logged-in user's cookie token, session key and AWSELB value go in a hand-built Cookie
 * header. On a non-success status or any exception, the empty object created at the start is
 * returned instead.
 */
using System;
using System.Threading.Tasks;
using MelvoBex.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net;
using MelvoBex.Utils;
using System.Net.Http.Headers;
using MelvoBex.CommonMethods;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<StockPointListforNewSale> GetBillingTypeList(string authenticationToken, string managerKey, Int64 companyID)
        {
            // Default result, returned unchanged when the call throws or the server answers with a
            // non-success status.
            StockPointListforNewSale billingTypeobject = new StockPointListforNewSale();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler clientHandler = new HttpClientHandler();
                // The handler's own cookie handling is switched off, so the Cookie header is added
                // by hand below.
                clientHandler.UseCookies = false;
                using (HttpClient client = new HttpClient(clientHandler))
                {
                   
                        dynamic dataDetail = new System.Dynamic.ExpandoObject();
                        // Trim throws on a null token or key; the catch then yields the empty
                        // default result.
                        dataDetail.AuthenticationToken = authenticationToken.Trim();
                        dataDetail.ManagerKey = managerKey.Trim();
                        dataDetail.FieldID = "1000162";
                        dataDetail.ViewID = "1000011";
                        dataDetail.FilterCompanyID = companyID;
                        dataDetail.SelectString = "";
                        dataDetail.FilterString = "";
                        dataDetail.SortString = "";
                        dataDetail.IsDistinct = "false";
                        dataDetail.PageNumber = "";
                        dataDetail.PageSize = "50";
                        string urlAPI = AppSetting.apiURL + "dms/Query";
                        var jsonData = JsonConvert.SerializeObject(dataDetail);
                        var stringData = new StringContent(jsonData);
                        client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                        // Set explicitly because StringContent built from a string alone defaults
                        // to text/plain.
                        stringData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        HttpResponseMessage response = await client.PostAsync(urlAPI, stringData);
                        if (response.IsSuccessStatusCode)
                        {
                            var res = await response.Content.ReadAsStringAsync();
                            // Replaces the default object with whatever the body deserializes to.
                            billingTypeobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(res);

                        }

                   

                }
            }
            catch (Exception ex)
            {
            }
            return billingTypeobject;
        }
    }
}
