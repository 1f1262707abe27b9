/*
 * Sets the SiteReferenceNumber property of one purchase order document by posting a SetProperty
 * action to the server's dms/apply endpoint, and returns the parsed reply. The JSON body carries
 * the caller's token, manager key and document guid. The session cookies come from the last
 * logged-in user. A thrown exception or a non-success status yields a freshly constructed, empty
 * result instead.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;

using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        /// <summary>
        /// authenticationToken, managerKey and guid are trimmed, so a null in any of them throws
        /// inside the try and ends with the empty result; propertyStringValue is sent as given.
        /// </summary>
        public async Task<SetPropertyStockPointList> SetSiteReferenceNo(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are disabled on the handler so that the Cookie header added by hand
                // below is what goes out on the request.
                using (HttpClientHandler handler = new HttpClientHandler { UseCookies = false })
                using (HttpClient client = new HttpClient(handler))
                {
                    dynamic myObject = new ExpandoObject();

                    myObject.AuthenticationToken = authenticationToken.Trim();
                    myObject.ManagerKey = managerKey.Trim();
                    myObject.EntityType = "PurchaseOrderDocument";
                    myObject.EntityID = "";
                    myObject.EntityViewID = "1000011";
                    myObject.ActionType = "SetProperty";
                    myObject.PropertyName = "SiteReferenceNumber";
                    myObject.PropertyStringValue = propertyStringValue;
                    myObject.Guid = guid.Trim();
                    myObject.ParentGuid = "";
                    myObject.RelationName = "";

                    string url = AppSetting.apiURL + @"dms/apply";
                    var jsonObj = Newtonsoft.Json.JsonConvert.SerializeObject(myObject);
                    var content = new StringContent(jsonObj);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");

                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    //POST request
                    using (var response = await client.PostAsync(url, content))
                    {
                        // On a non-success status the body is not read, and the default object
                        // from the start of the method is returned.
                        if (response.IsSuccessStatusCode)
                        {
                            var jsonString = await response.Content.ReadAsStringAsync();
                            stockPointDataobject = Newtonsoft.Json.JsonConvert.DeserializeObject<SetPropertyStockPointList>(jsonString);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }

            return stockPointDataobject;

        }
    }
}
