/*
 * Posts a SetProperty action to the Dms/apply endpoint that sets the BranchID property of one
 * entity, identified by guid, to the given stock point value. The request body is a dynamic object
 * serialized to JSON, and the last logged-in user's session values go in a hand-built Cookie
 * header. The deserialized reply is returned, or a default object when the call fails.
 */
using System;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System.Net;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;


namespace MelvoBex.ViewModel
{
    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetStockPointList(string authenticationToken, string managerKey, long propertyValue, string guid)
        {
            // Left as is when the status is unsuccessful or any exception is caught, so callers
            // then receive a default-constructed object.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();

            try
            {
                var userDetails = ANLoginManager.getInstance().GetLastLoggedUser();

                var handler = new HttpClientHandler();
                // Cookie handling is off so the Cookie header added below is sent exactly as
                // written.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic item = new ExpandoObject();
                    // Trim throws on a null token, key or guid; the catch turns that into the
                    // default result.
                    item.AuthenticationToken = authenticationToken.Trim();
                    item.ManagerKey = managerKey.Trim();
                    
                    item.EntityType = "CustomEntity112";
                    item.EntityID = "";
                    item.EntityViewID = "1000060";
                    item.ActionType = "SetProperty";
                    item.PropertyName = "BranchID";
                    // The long is assigned as-is, so it serializes as a JSON number.
                    item.PropertyStringValue = propertyValue;
                    item.Guid = guid.Trim();
                    item.ParentGuid = "";
                    item.RelationName = "";

                    string uri = AppSetting.apiURL + "Dms/apply";

                    var jsonItems = JsonConvert.SerializeObject(item);
                    var content = new StringContent(jsonItems);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userDetails.CookiesAuthenticationToken + "; SessionKey=" + userDetails.SessionKey + ";" + "AWSELB=" + userDetails.AWSELB ?? "");

                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    using (HttpResponseMessage response = await client.PostAsync(uri, content))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseString = await response.Content.ReadAsStringAsync();

                            // Replaces the default object with the server's reply.
                            setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(responseString);
                        }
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
