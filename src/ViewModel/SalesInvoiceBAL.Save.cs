/*
 * Saves a sales invoice document, identified by its guid, by posting a "Save" action to the
 * "dms/apply" endpoint and returning the parsed reply. It builds the JSON body from the given
 * token and manager key, and adds cookie values taken from the last logged-in user.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesInvoiceBAL
    {

        public async Task<SetPropertyDispatch> DataSaveInNewSalesInvoice(string authenticationToken, string managerKey, string guid)
        {
            // This default object is returned when the request throws or gets a non-success
            // status.
            SetPropertyDispatch saveObject = new SetPropertyDispatch();
            try
            {
                UserInfo usrObj = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are turned off on the handler so the Cookie header set below is sent
                // exactly as built.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    UseCookies = false
                };

                using (var client = new HttpClient(handler))
                {

                    dynamic req = new ExpandoObject();

                    // A null argument makes Trim throw, which the catch absorbs, so the default
                    // object is returned.
                    req.AuthenticationToken = authenticationToken.Trim();
                    req.ManagerKey = managerKey.Trim();
                    req.EntityType = "SaleInvoiceDocument";
                    req.EntityID = "";
                    req.EntityViewID = "1000038";

                    req.ActionType = "Save";
                    req.Guid = guid.Trim();
                    req.ParentGuid = "";
                    req.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";

                    string strJSON = JsonConvert.SerializeObject(req);
                    StringContent objJObject = new StringContent(strJSON);

                    // The session cookie values come from the user fetched above.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + usrObj.CookiesAuthenticationToken + "; SessionKey=" + usrObj.SessionKey + ";AWSELB=" + usrObj.AWSELB ?? "");
                    objJObject.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, objJObject);

                    if (response.IsSuccessStatusCode)
                    {
                        string responseStr = await response.Content.ReadAsStringAsync();
                        // Only a success status replaces the default object with the server's
                        // reply.
                        saveObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(responseStr);
                    }
                }
            }
            catch (Exception Ex)
            {
            }
            return saveObject;
        }
    }
}
