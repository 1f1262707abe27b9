/*
 * Sends a "Save" action for a purchase return requisition document to the server's dms/apply
 * endpoint and returns the parsed reply. The request is a JSON body built from the caller's token,
 * manager key, guid and entity ID, plus the session cookie of the last logged-in user.
 */
using System;
using System.Net;
using Android.Content;
using Android.Preferences;
using System.Net.Http;
using Newtonsoft.Json;
using MelvoBex.Models;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Widget;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseReturnBAL
    {
        /// <summary>
        /// Returns a freshly constructed SetPropertyStockPointList when the status code is not
        /// successful or any exception is raised, so failures come back as a default object rather
        /// than as an exception.
        /// </summary>
        public async Task<SetPropertyStockPointList> DataSaveInNewPurchaseReturn(string authenticationToken, string managerKey, string guid, string entityID)
        {
            SetPropertyStockPointList saveObject = new SetPropertyStockPointList();
            StringContent jsonContent;
            HttpResponseMessage response;

            try
            {
                UserInfo loginInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Handler cookie management is turned off so the Cookie header set by hand below
                // is sent as written.
                var handler = new HttpClientHandler { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic saveSearchObject = new System.Dynamic.ExpandoObject();

                    // Trim on a null token, key or guid throws, which the catch turns into the
                    // default result.
                    saveSearchObject.AuthenticationToken = authenticationToken.Trim();
                    saveSearchObject.ManagerKey = managerKey.Trim();
                    saveSearchObject.EntityType = "PurchaseRetRequisitionDocument";
                    saveSearchObject.EntityID = entityID;
                    saveSearchObject.EntityViewID = "1000081";
                    saveSearchObject.ActionType = "Save";
                    saveSearchObject.Guid = guid.Trim();
                    saveSearchObject.ParentGuid = "";
                    saveSearchObject.RelationName = "";
                    var llURI = AppSetting.apiURL + "dms/apply";

                    var jsoncontents = JsonConvert.SerializeObject(saveSearchObject);
                    jsonContent = new StringContent( jsoncontents);

                    // The session cookie combines three values stored for the last logged-in user.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + loginInfo.CookiesAuthenticationToken + "; SessionKey=" + loginInfo.SessionKey + ";AWSELB=" + loginInfo.AWSELB + "");
                    jsonContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    response = await client.PostAsync(llURI, jsonContent);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();

                        // Only a success status replaces the default object with the deserialized
                        // body.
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
