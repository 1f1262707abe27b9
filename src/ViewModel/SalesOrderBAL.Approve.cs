/*
 * Posts a perform-action request for a sale order document to the server's dms/apply endpoint and
 * returns the parsed reply. The body combines the caller's token, manager key, guid and entity id
 * with fixed view and action ids. The session cookie comes from the last logged-in user. A
 * non-success status or any exception returns an empty result object.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;
using System.Dynamic;
using MelvoBex.Models;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetPropertyApprove(string authenticationToken, string managerKey, string guid, string entityID)
        {
            // Default result, returned unchanged when the request fails or the status is not a
            // success.
            SetPropertyStockPointList picklistDataobject = new SetPropertyStockPointList();

            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler handler = new HttpClientHandler();
                // With cookie handling off, the Cookie header added by hand below is what reaches
                // the server.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic json = new ExpandoObject();
                    // Trim throws on a null argument; the catch below then returns the empty
                    // default.
                    json.AuthenticationToken = authenticationToken.Trim();
                    json.ManagerKey = managerKey.Trim();
                    json.EntityType = "SaleOrderDocument";
                    json.EntityID = entityID;
                    json.EntityViewID = "1000034";
                    json.ActionId = "1010426";
                    json.ActionType = "PerformAction";
                    json.Guid = guid.Trim();
                    json.ParentGuid = "";
                    json.RelationName = "";



                    var url = AppSetting.apiURL + "dms/apply";


                    var jsoncontent = new StringContent(JsonConvert.SerializeObject(json));
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB + "" ?? "");
                    jsoncontent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (var messge = await client.PostAsync(url, jsoncontent))
                    {
                        if (messge.IsSuccessStatusCode)
                        {
                            string result = await messge.Content.ReadAsStringAsync();

                            // Replaces the default only on success; a body of "null" would yield
                            // null here.
                            picklistDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
            return picklistDataobject;
        }

    }
}
