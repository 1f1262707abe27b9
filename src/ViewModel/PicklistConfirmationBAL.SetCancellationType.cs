/*
 * Sets the CancellationType property of one CustomEntity113 record through the dms/apply endpoint
 * and returns the server's parsed reply. It builds a JSON body from the arguments, adds a Cookie
 * header from the last logged-in user's session, posts it, and deserializes the response only when
 * the status code is a success.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;  // required for Task<>
using MelvoBex.Models;
using Android.App;
using MelvoBex.CommonMethods;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetCancellationTypeList(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
        {
            // This empty object is what callers get back when the status code is not a success or
            // an exception is thrown.
            var qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                var userinfo = ANLoginManager.getInstance().GetLastLoggedUser();

                HttpClientHandler ClientHandle = new HttpClientHandler();
                // With cookie handling off, the Cookie header added below is sent as written
                // rather than coming from the handler's cookie container.
                ClientHandle.UseCookies = false;
                using (var client = new HttpClient(ClientHandle))
                {
                    dynamic Param = new System.Dynamic.ExpandoObject();
                    // A null argument here makes Trim throw, and the catch turns that into the
                    // empty result; propertyStringValue is sent untrimmed.
                    Param.AuthenticationToken = authenticationToken.Trim();
                    Param.ManagerKey = managerKey.Trim();
                    Param.EntityType = "CustomEntity113";
                    Param.EntityID = "";
                    Param.EntityViewID = "1000060";
                    Param.ActionType = "SetProperty";
                    Param.PropertyName = "CancellationType";
                    Param.PropertyStringValue = propertyStringValue;
                    Param.Guid = Guid.Trim();
                    Param.ParentGuid = ParentGUid.Trim();
                    Param.RelationName = "CustomEntity113";

                    var url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(Param);
                    var data = new StringContent(json);

                    data.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    // If GetLastLoggedUser returns null, this line throws and the caller gets the
                    // empty object.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");

                    var response = await client.PostAsync(url, data);

                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();

                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // The value is either the deserialized reply or the object created at the start.
            return qtyObject;
        }
    }
}
