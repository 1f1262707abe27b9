/*
 * Posts a "PerformAction" request for a sale order document to the server's dms/apply endpoint and
 * turns the JSON reply into a SetPropertyStockPointList. The body carries the caller's token,
 * manager key, guid and entity ID plus fixed view and action identifiers, and the session cookies
 * come from the last logged-in user.
 */
using Android.Runtime;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        #region ConfirmSchemeChangeValues

        /// <summary>
        /// Any thrown exception, including one from trimming a null argument, and any non-success
        /// HTTP status leave the freshly created empty result as the return value.
        /// </summary>
        public async Task<SetPropertyStockPointList> ConfirmSchemeChangeValues(string authenticationToken, string managerKey,string guid, string entityID)
        {
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();
            try
            {
                dynamic payload = new System.Dynamic.ExpandoObject();

                payload.AuthenticationToken = authenticationToken.Trim();
                payload.ManagerKey = managerKey.Trim();
                payload.EntityType = "SaleOrderDocument";
                payload.EntityID = entityID;
                payload.EntityViewID = "1000034";
                payload.ActionId = "1010503";
                payload.ActionType = "PerformAction";
                payload.Guid = guid.Trim();
                payload.ParentGuid = "";
                payload.RelationName = "";

                string Targeturl = AppSetting.apiURL + "dms/apply";
                var UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookie handling is turned off so that the Cookie header added by hand below is
                // the one sent with the request.
                var handler = new HttpClientHandler() { UseCookies = false };

                using (HttpClient client = new HttpClient(handler))
                {
                    var body = JsonConvert.SerializeObject(payload);
                    var httpContent = new StringContent(body);
                    // The header joins three values from the stored user in a fixed order:
                    // authentication token, session key, then AWSELB.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + UserInfo.CookiesAuthenticationToken + "; SessionKey=" + UserInfo.SessionKey + ";AWSELB=" + UserInfo.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var message = await client.PostAsync(Targeturl, httpContent);
                    if (message.IsSuccessStatusCode)
                    {
                        var response = await message.Content.ReadAsStringAsync();
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(response);
                    }
                }


            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }
        #endregion
    }
}
