/*
 * Sets the PickedBy property of a CustomEntity112 record by posting a SetProperty action to the
 * API's dms/apply endpoint, and returns the parsed reply. The JSON body is built from the trimmed
 * arguments, and the Cookie header comes from the last logged-in user. If the request throws or
 * the status is not successful, the caller gets the empty object created at the start.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetPickedbyList(string authenticationToken, string managerKey, long propertyValue, string guid)
        {
            // This default is returned unchanged when the call fails or the status is
            // unsuccessful.
            var setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                // If this is null, reading its fields for the Cookie header throws, and the catch
                // returns the default.
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                // With UseCookies off, the handler sends the manually added Cookie header as
                // written.
                using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {

                    // Json.NET writes each member assigned to the ExpandoObject as a JSON
                    // property.
                    dynamic item = new ExpandoObject();
                    item.AuthenticationToken = authenticationToken.Trim();
                    item.ManagerKey = managerKey.Trim();
                    item.EntityType = "CustomEntity112";
                    item.EntityID = "";
                    item.EntityViewID = "1000060"; // for custom entity 112
                    item.ActionType = "SetProperty";
                    item.PropertyName = "PickedBy";
                    // propertyValue is a long, so it is written as a JSON number even though the
                    // name says string.
                    item.PropertyStringValue = propertyValue;
                    item.Guid = guid.Trim();
                    item.ParentGuid = "";
                    item.RelationName = "";

                    var url = AppSetting.apiURL + "dms/apply";

                    var itemJson = JsonConvert.SerializeObject(item);
                    StringContent content = new StringContent(itemJson);


                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();
                        // The body is parsed only on a success status.
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(jsonResult);
                    }
                }

            }
            catch (Exception ex)
            {
            }
            return setPicklistObject;
        }
    }
}
