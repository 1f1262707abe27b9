/*
 * Sets the SiteReferenceNo property of a sale order document, identified by guid, by posting a
 * SetProperty action as JSON to the dms/apply endpoint. The request carries the token and manager
 * key in the body and the last logged-in user's session values in a cookie header, and the JSON
 * reply is deserialized into the result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;


namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// authenticationToken, managerKey and guid are trimmed, so a null one throws inside the
        /// try and yields the empty result; propertyStringValue is sent untrimmed.
        /// </summary>
        public async Task<SetPropertyStockPointList> SetSiteReferenceNo(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                var loggeddata = ANLoginManager.getInstance().GetLastLoggedUser();

                // With UseCookies off, the handler does not manage cookies, so the Cookie header
                // added by hand is the one that goes out.
                var handler = new System.Net.Http.HttpClientHandler() { UseCookies = false};
                using (var client = new System.Net.Http.HttpClient(handler))
                {
                    dynamic mydata = new System.Dynamic.ExpandoObject();
                    mydata.AuthenticationToken = authenticationToken.Trim();
                    mydata.ManagerKey = managerKey.Trim();
                    mydata.EntityType = "SaleOrderDocument";
                    mydata.EntityID = "";
                    mydata.EntityViewID = "1000034";
                    mydata.ActionType = "SetProperty";
                    mydata.PropertyName = "SiteReferenceNo";
                    mydata.PropertyStringValue = propertyStringValue;
                    mydata.Guid = guid.Trim();
                    mydata.ParentGuid = "";
                    mydata.RelationName = "";
                    string url = AppSetting.apiURL + "dms/apply";
                    var myjson = JsonConvert.SerializeObject(mydata);
                    var outbound = new StringContent(myjson);
                    // If no user is logged in, reading loggeddata throws, and the caller gets the
                    // empty result.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loggeddata.CookiesAuthenticationToken + "; SessionKey=" + loggeddata.SessionKey + ";AWSELB=" + loggeddata.AWSELB ?? "");
                    // StringContent defaults to text/plain, so the JSON media type is set here
                    // before posting.
                    outbound.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, outbound);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Returns the default instance when the status is not a success or any step throws, so
            // callers cannot tell failure from an empty reply.
            return stockPointDataobject;
        }
    }
}
