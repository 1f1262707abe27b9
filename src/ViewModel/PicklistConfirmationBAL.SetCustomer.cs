namespace MelvoBex.ViewModel
{
    using MelvoBex.CommonMethods;
    using MelvoBex.Models;
    using MelvoBex.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Dynamic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public partial class PicklistConfirmationBAL
    {
        public async Task<SetPropertyPicklistConfirmation> SetCustomerList(string authenticationToken, string managerKey, long propertyValue, string guid)
        {
            // Starts as an empty object so callers get a non-null result when the call throws or
            // the status is not successful.
            SetPropertyPicklistConfirmation setPicklistObject = new SetPropertyPicklistConfirmation();
            try
            {
                UserInfo currentUser = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are disabled on the handler so the manually built Cookie header below is
                // the one that reaches the service.
                var handler = new HttpClientHandler()
                {
                    UseCookies = false
                };
                using (var client = new HttpClient(handler))
                {
                    dynamic _ViewModel = new ExpandoObject();
                    // Trim throws on a null argument, which lands in the catch and returns the
                    // empty result.
                    _ViewModel.AuthenticationToken = authenticationToken.Trim();
                    _ViewModel.ManagerKey = managerKey.Trim();
                    _ViewModel.EntityType = "CustomEntity112";
                    _ViewModel.EntityID = "";
                    _ViewModel.EntityViewID = "1000060";
                    _ViewModel.ActionType = "SetProperty";
                    _ViewModel.PropertyName = "CustomerCode";
                    // The long is serialized as a JSON number, not a string.
                    _ViewModel.PropertyStringValue = propertyValue;
                    _ViewModel.Guid = guid.Trim();
                    _ViewModel.ParentGuid = "";
                    _ViewModel.RelationName = "";

                    string apiURI = AppSetting.apiURL + "dms/apply";

                    var _ViewModelJson = JsonConvert.SerializeObject(_ViewModel);
                    var httpContent = new StringContent(_ViewModelJson);
                    // The ?? binds to the whole concatenated string, which is never null, so it
                    // has no effect; a null AWSELB just becomes empty text through concatenation.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + currentUser.CookiesAuthenticationToken + "; SessionKey=" + currentUser.SessionKey + ";AWSELB=" + currentUser.AWSELB ?? "");
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(apiURI, httpContent);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();
                        // Deserializing an empty or "null" body yields null, so a success status
                        // can still return null.
                        setPicklistObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(responseString);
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
