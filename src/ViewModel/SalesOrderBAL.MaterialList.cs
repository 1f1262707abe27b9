/*
 * Fetches a list for a new sale by posting a JSON query to the "dms/Query" endpoint and
 * deserializing the reply into StockPointListforNewSale. The session cookie values come from the
 * last logged-in user held by ANLoginManager. On a failed status or any exception, the caller gets
 * an empty object rather than an error.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.Net;
using Android.OS;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<StockPointListforNewSale> GetMaterialList(string authenticationToken, string managerKey, long companyID)
        {
            // This empty instance is what gets returned on a non-success status or any caught
            // exception.
            StockPointListforNewSale materialListDataobject = new StockPointListforNewSale();
            {
                try
                {
                    ANLoginManager LoginManagerInstance = ANLoginManager.getInstance();
                    // If no user is stored, reading its fields below throws, and the catch returns
                    // the empty object.
                    UserInfo objUser = LoginManagerInstance.GetLastLoggedUser();
                    // With UseCookies off, the Cookie header added by hand below is sent as
                    // written.
                    var handler = new System.Net.Http.HttpClientHandler { UseCookies = false };

                    using (HttpClient client = new HttpClient(handler))
                    {
                        //Json 
                        dynamic payload = new ExpandoObject();
                        // Trim throws on a null token or key; that is also caught below.
                        payload.AuthenticationToken = authenticationToken.Trim();
                        payload.ManagerKey = managerKey.Trim();
                        payload.FieldID = "1001028";
                        payload.ViewID = "1000034";
                        payload.FilterCompanyID = companyID;
                        payload.SelectString = "";
                        payload.FilterString = "";
                        payload.SortString = "";
                        // Flags and paging values are sent as strings, and PageSize asks for 50
                        // rows.
                        payload.IsDistinct = "false";
                        payload.PageNumber = "";
                        payload.PageSize = "50";

                        string uri = AppSetting.apiURL + "dms/Query";

                        client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + objUser.CookiesAuthenticationToken + "; SessionKey=" + objUser.SessionKey + ";AWSELB=" + objUser.AWSELB ?? "");
                        var content = new StringContent(JsonConvert.SerializeObject(payload));
                        content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        var response = await client.PostAsync(uri, content);
                        if (response.IsSuccessStatusCode)
                        {
                            var output = await response.Content.ReadAsStringAsync();
                            // Deserialization replaces the default object, so a body of "null"
                            // would make the method return null.
                            materialListDataobject = JsonConvert.DeserializeObject<StockPointListforNewSale>(output);
                        }

                    }
                }
                catch (Exception ex)
                {
                }
            }
            return materialListDataobject;
        }
    }
}
