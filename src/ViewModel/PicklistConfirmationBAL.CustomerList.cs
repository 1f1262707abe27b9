/*
 * Fetches a sale-order list for a new picklist by posting a fixed query for one company to the
 * dms/Query endpoint of AppSetting.apiURL. It sends session cookies taken from the last logged-in
 * user and deserializes the JSON reply. On any exception or non-success status, the caller gets an
 * empty SaleOrderListforNewPickList instead.
 */
using System;
using System.Text;
using System.Net.Http;
using MelvoBex.Models;
using Java.Lang;
using Newtonsoft.Json;
using MelvoBex.CommonMethods;
using System.Threading.Tasks;
using System.Dynamic;
using MelvoBex.Utils;
using Newtonsoft.Json.Linq;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SaleOrderListforNewPickList> GetCustomerList(string authenticationToken, string managerKey, long companyID)
        {
            // Pre-built so every failure path still returns a non-null, empty object.
            SaleOrderListforNewPickList picklistDataobject = new SaleOrderListforNewPickList();

            try
            {
                // If no user is returned, reading its cookie fields below throws, and the catch
                // turns that into the empty result.
                var userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                var handler = new HttpClientHandler();
                // With cookie handling off, the handler sends the hand-built Cookie header below
                // as it stands.
                handler.UseCookies = false;

                using (var client = new HttpClient(handler))
                {
                    dynamic parameters = new ExpandoObject();
                    // A null token or key throws on Trim and ends in the empty result.
                    parameters.AuthenticationToken = authenticationToken.Trim();
                    parameters.ManagerKey = managerKey.Trim();
                    parameters.FieldID ="1002141";
                    parameters.ViewID = "1000060";
                    parameters.FilterCompanyID = companyID;
                    parameters.SelectString = "";
                    parameters.FilterString = "";
                    parameters.SortString = "";
                    parameters.IsDistinct = "false";
                    parameters.PageNumber = "";
                    // Sent as a string, like the other paging values.
                    parameters.PageSize= "50";

                    string url = AppSetting.apiURL + "dms/Query";
                    var content = new StringContent(JsonConvert.SerializeObject(parameters), System.Text.Encoding.UTF8, "application/json");
                    //added on 28th Aug2021, 3.4.3 For Login by Key, after logiining to the application, it should be work further without prompting  again goal to login.
                    //Remarks: Whether different user login by key Or login by ID And password,no need to clear cookkie because it's different user.    
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey="
                           + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var result = await client.PostAsync(url, content);
                    // A non-success status leaves the empty object unchanged.
                    if (result.IsSuccessStatusCode)
                    {

                        var resultContent = await result.Content.ReadAsStringAsync();
                        // A JSON body of null makes this return null.
                        picklistDataobject = JsonConvert.DeserializeObject<SaleOrderListforNewPickList>(resultContent);
                    }
                }
            }
            catch (System.Exception e)
            {

            }

            return picklistDataobject;
        }

    }
}
