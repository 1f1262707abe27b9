/*
 * Sends one save action for an entity to the remote "dms/apply" endpoint and returns the server's
 * reply as a SetPropertyStockPointList. It builds the request from the caller's token, manager
 * key, guid and entity ID, plus fixed values from AppSetting. The session cookie is taken from the
 * last logged-in user. If anything fails, an empty object is returned instead.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
        public async Task<SetPropertyStockPointList> DataSaveInNewSalesOrder(string authenticationToken, string managerKey , string guid , string entityID)
        {
            // Created up front so a non-success status or any thrown exception, which the catch
            // discards, still yields a new empty object rather than null.
            SetPropertyStockPointList saveObject = new SetPropertyStockPointList();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is turned off so the Cookie header built by hand below
                // is the one sent.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {

                    dynamic payload = new ExpandoObject();
                    // Calling Trim means a null token, key or guid throws, and the caller then
                    // gets the empty result.
                    payload.AuthenticationToken = authenticationToken.Trim();
                    payload.ManagerKey = managerKey.Trim();
                    payload.EntityType = AppSetting.saveEntityType;
                    payload.EntityID = entityID;
                    payload.EntityViewID = AppSetting.saveEntityViewID;
                    payload.ActionType = AppSetting.saveActionType;
                    payload.Guid = guid.Trim();
                    payload.ParentGuid = "";
                    payload.RelationName = "";

                    string URLSAve = AppSetting.apiURL + "dms/apply";

                    var jsonSAve = JsonConvert.SerializeObject(payload);
                    StringContent dataSAve = new StringContent(jsonSAve);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                     

                    // Set explicitly because StringContent otherwise labels the body as
                    // text/plain.
                    dataSAve.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var responseSAve = await client.PostAsync(URLSAve, dataSAve);
                    // On a non-success status the body is not read, and the empty object from the
                    // start is returned.
                    if (responseSAve.IsSuccessStatusCode)
                    {
                        var content = await responseSAve.Content.ReadAsStringAsync();
                        saveObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(content);

                    }
                }
            }
            catch (Exception ex)
            {
            }
            return saveObject;
        }
    }
}
