/*
 * Sends a "PerformAction" request for a sale-invoice document to the dms/apply endpoint and reads
 * the JSON reply into a SetPropertyDispatch. The body carries the caller's token, manager key and
 * document guid alongside fixed entity and action identifiers. The last logged-in user's session
 * values travel in a hand-built Cookie header.
 */
using MelvoBex.Models;
using MelvoBex.Utils;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using MelvoBex.CommonMethods;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {
        public async Task<SetPropertyDispatch> SetConfirmSchemeChangeValues(string authenticationToken, string managerKey, string guid)
        {
            // Created before the try, so the caller gets this empty object back when an exception
            // is thrown or the server answers with a non-success status.
            SetPropertyDispatch picklistDataobject = new SetPropertyDispatch();
            try
            {
                UserInfo loginModel = ANLoginManager.getInstance().GetLastLoggedUser();

                // UseCookies is false so that the handler does not manage cookies itself and the
                // manually added Cookie header is the one sent.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {


                    dynamic expando = new System.Dynamic.ExpandoObject();
                    // Trim on a null argument throws, and the catch turns that into the empty
                    // result.
                    expando.AuthenticationToken = authenticationToken.Trim();
                    expando.ManagerKey = managerKey.Trim();
                    expando.EntityType = "SaleInvoiceDocument";
                    expando.EntityID = "";
                    expando.EntityViewID = "1000038";
                    expando.ActionId = "1010578";
                    expando.ActionType = "PerformAction";
                    expando.Guid = guid.Trim();
                    expando.ParentGuid = "";
                    expando.RelationName = "";

                    string url = AppSetting.apiURL + "dms/apply";

                    // An ExpandoObject serializes its members as JSON keys with the names written
                    // above, for example "ActionType":"PerformAction".
                    var content = new StringContent(JsonConvert.SerializeObject(expando), System.Text.Encoding.UTF8, "application/json");
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginModel.CookiesAuthenticationToken + "; SessionKey=" + loginModel.SessionKey + ";AWSELB=" + loginModel.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    using (var response = await client.PostAsync(url, content))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string responseString = await response.Content.ReadAsStringAsync();
                            // A body of "null" deserializes to null, so the result can also be
                            // null.
                            picklistDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(responseString);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }
    }
}
