/*
 * Fetches a place-of-supply table for one company by posting a JSON query to the API's "dms/Query"
 * endpoint and deserializing the reply into an InvoiceTableList. The request body carries the
 * caller's token and manager key. The Cookie header carries the session values of the last
 * logged-in user. If the call fails, the method returns a fresh empty list.
 */
using Android.Widget;
using Android.App;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL 
    {
        public async Task<MelvoBex.Models.InvoiceTableList> GetPlaceOfSupplyList(string authenticationToken, string managerKey, long companyID)
        {
            // This default object is returned unchanged on any exception or non-success status, so
            // callers get an empty object rather than null.
            MelvoBex.Models.InvoiceTableList tablelistObject = new MelvoBex.Models.InvoiceTableList();
            try
            {
                // The cookie values come from the stored last-logged-in user, not from the
                // method's parameters.
                UserInfo info = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is turned off so that the hand-built Cookie header
                // below is sent as written.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic obj = new System.Dynamic.ExpandoObject();
                    // Trim on a null argument throws, and the catch then returns the default
                    // result.
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.FieldID = "376922";
                    obj.ViewID = "1000038";
                    obj.FilterCompanyID = companyID;
                    obj.SelectString = "";
                    obj.FilterString = "";
                    obj.SortString = "";
                    obj.IsDistinct = "false";
                    obj.PageNumber = "";
                    // The request asks for at most 50 rows and leaves the page number empty.
                    obj.PageSize = "50";
                    string serviceurl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";
                    var jsonObj = JsonConvert.SerializeObject(obj);
                    var route = new StringContent(jsonObj);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + info.CookiesAuthenticationToken + "; SessionKey=" + info.SessionKey + ";AWSELB=" + info.AWSELB??"");

                    route.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var webresponse = await client.PostAsync(serviceurl, route);

                    if (webresponse.IsSuccessStatusCode)
                    {
                        var webresponsedata = await webresponse.Content.ReadAsStringAsync();
                        // The deserialized response replaces the default result only on a success
                        // status.
                        tablelistObject = JsonConvert.DeserializeObject<MelvoBex.Models.InvoiceTableList>(webresponsedata);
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
