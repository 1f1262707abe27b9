/*
 * Writes a cancellation remarks string onto one record, identified by its own GUID and a parent
 * GUID, by posting a "SetProperty" JSON action to the DMS apply endpoint. It returns the
 * deserialized reply. The session cookies come from the last logged-in user held by
 * ANLoginManager.
 */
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
    public partial class PicklistConfirmationBAL
    {
        /// <summary>
        /// On a non-success status or any exception, the freshly constructed empty object is
        /// returned instead. A null token, key or GUID makes Trim throw, which ends in that same
        /// path.
        /// </summary>
        public async Task<SetPropertyPicklistConfirmation> SetCancellationRemarks(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
        {
            SetPropertyPicklistConfirmation qtyObject = new SetPropertyPicklistConfirmation();
            try
            {
                var userinfo = ANLoginManager.getInstance().GetLastLoggedUser();

                // Cookies are disabled on the handler so that the manually added Cookie header
                // below is what gets sent.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    // The identifiers are trimmed, but the remark text is sent exactly as given.
                    dynamic payload = new
                    {
                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        EntityType = "CustomEntity113",
                        EntityID = "",
                        EntityViewID = "1000060",
                        ActionType = "SetProperty",
                        PropertyName = "CancellationRemarks",
                        PropertyStringValue = propertyStringValue,
                        Guid = Guid.Trim(),
                        ParentGuid = ParentGUid.Trim(),
                        RelationName = "CustomEntity113"
                    };

                    var url = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(payload);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");

                    // StringContent defaults to text/plain, so the type is replaced with
                    // application/json.
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Only the body of a successful response is parsed.
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyPicklistConfirmation>(responseString);
                    }
                }
            }
            catch (Exception esx)
            {
            }
            return qtyObject;
        }

    }
}
