/*
 * Sends one SetProperty request to the server's dms/apply endpoint to set the IsFOC flag in the
 * SchemeDetails relation under the given parent guid, and returns the parsed reply. Session
 * cookies come from the last logged-in user held by ANLoginManager, so a login must have stored
 * that user first. On a non-success status or any exception it returns the empty
 * SetPropertyStockPointList built at the start, not null.
 */
using System;
using MelvoBex.Models;
using System.Net;
using MelvoBex.CommonMethods;
using System.Net.Http;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        /// <summary>
        /// A null token, key or guid throws at its Trim call, which lands in the catch and yields
        /// the empty result.
        /// </summary>
        public async System.Threading.Tasks.Task<SetPropertyStockPointList> SetPropertyIsFOC(string authenticationToken, string managerKey, bool propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Turning off the handler's cookie container lets the hand-built Cookie header
                // added below be sent as written.
                var handler = new HttpClientHandler() { UseCookies = false };

                using (var client = new System.Net.Http.HttpClient(handler))
                {
                    dynamic payload = new ExpandoObject();
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = "CustomEntity111";
                    payload.EntityID = "";
                    payload.EntityViewID = "1000038";
                    payload.ActionType = "SetProperty";
                    payload.PropertyName = "IsFOC";
                    // The bool is serialized as a JSON true or false, not as a string.
                    payload.PropertyStringValue = propertyStringValue;
                    payload.Guid = "";
                    // The caller's guid goes into ParentGuid, while Guid stays empty.
                    payload.ParentGuid = guid.Trim();
                    payload.RelationName = "SchemeDetails";

                    string url = AppSetting.apiURL + "dms/apply";
                    var data = new System.Net.Http.StringContent(JsonConvert.SerializeObject(payload));
                    // A null AWSELB becomes an empty string, so the header still ends with
                    // "AWSELB=".
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + ((userInfo.AWSELB == null) ? "" : userInfo.AWSELB));
                    data.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var result = await client.PostAsync(url, data);
                    if (result.IsSuccessStatusCode)
                    {
                        string resultContent = await result.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(resultContent);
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
