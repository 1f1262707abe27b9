/*
 * Sets the PicklistCreateFrom property on a sales invoice document through the dms/apply endpoint.
 * It builds a SetProperty JSON request for the invoice identified by guid, sends it with the
 * session cookies of the last logged-in user, and returns the server's reply as a
 * SetPropertyDispatch.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        public async Task<SetPropertyDispatch> SetPicklistValues(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Returned unchanged when the call fails or the status is not a success, so callers
            // get an empty object rather than null in those cases.
            SetPropertyDispatch picklistDataobject = new SetPropertyDispatch();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookie handling is off so the hand-built Cookie header below is what gets sent.
                var httpClientHandler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(httpClientHandler))

                {
                    dynamic jsonObj = new ExpandoObject();
                    // Trim throws on a null token, key or guid; the catch below turns that into
                    // the empty result.
                    jsonObj.AuthenticationToken = authenticationToken.Trim();
                    jsonObj.ManagerKey = managerKey.Trim();
                    jsonObj.EntityType = "SaleInvoiceDocument";
                    jsonObj.EntityID = "";
                    jsonObj.EntityViewID = "1000038";
                    jsonObj.ActionType = "SetProperty";
                    jsonObj.PropertyName = "PicklistCreateFrom";
                    jsonObj.PropertyStringValue = propertyStringValue;
                    jsonObj.Guid = guid.Trim();
                    jsonObj.ParentGuid = "";
                    jsonObj.RelationName = "";

                    string api = AppSetting.apiURL + "dms/apply";
                    var apiResult = JsonConvert.SerializeObject(jsonObj);

                    var contentJsonObj = new StringContent(apiResult);
                    // Needs a logged-in user; a null userInfo throws here and is caught the same
                    // way.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB + "" ?? "");

                    // StringContent defaults to text/plain, so the JSON media type is set
                    // explicitly.
                    contentJsonObj.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(api, contentJsonObj);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseStr = await response.Content.ReadAsStringAsync();
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(responseStr);
                    }
                }

            }
            catch (Exception ex)
            {
            }
            // Any exception is swallowed, so failures are only visible as a default object.
            return picklistDataobject;
        }

    }
}
