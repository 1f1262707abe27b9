/*
 * Sets the CancellationType property of a sale return requisition line through the server's
 * dms/apply endpoint and returns the parsed reply. A JSON body is built from the arguments plus
 * fixed entity and view values, then posted with session cookies taken from the last logged-in
 * user. A failed status or any exception returns an empty SetPropertyDispatch instead of throwing.
 */
using Android.Content;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {
        #region Set Property
        public async Task<SetPropertyDispatch> SetReturnReasonValues(string authenticationToken, string managerKey, string propertyStringValue, string parentGUID, string guid)
        {
            // Created up front so that a non-success status or a caught exception still returns an
            // instance, not null.
            SetPropertyDispatch picklistDataobject = new SetPropertyDispatch();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                // Cookies are off on the handler so the hand-built Cookie header below is the one
                // sent.
                var handler = new HttpClientHandler() { UseCookies = false };
                using (var client = new HttpClient(handler))
                {
                    dynamic mainJsonBody = new System.Dynamic.ExpandoObject();
                    // A null token or manager key throws here, and the catch turns that into the
                    // empty result.
                    mainJsonBody.AuthenticationToken = authenticationToken.Trim();
                    mainJsonBody.ManagerKey = managerKey.Trim();
                    mainJsonBody.EntityType = "SaleReturnRequisitionLine";
                    mainJsonBody.EntityID = "";
                    mainJsonBody.EntityViewID = "1000044";
                    mainJsonBody.ActionType = "SetProperty";
                    mainJsonBody.PropertyName = "CancellationType";
                    mainJsonBody.PropertyStringValue = propertyStringValue;
                    mainJsonBody.Guid = guid.Trim();
                    // The parent GUID is passed as given, while the line GUID is trimmed.
                    mainJsonBody.ParentGuid = parentGUID;
                    mainJsonBody.RelationName = "SaleRequisitionLines";

                    string url = AppSetting.apiURL + "dms/apply";
                    var httpContent = new StringContent(JsonConvert.SerializeObject(mainJsonBody));
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    // The JSON media type is set on the content itself, not on the client's
                    // default headers.
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var response = await client.PostAsync(url, httpContent);
                    HttpResponseMessage httpResponseMessage = response;
                    // Only a success status replaces the empty object with the deserialized reply.
                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        string result;
                        var jsonContent = await httpResponseMessage.Content.ReadAsStringAsync();
                        result = jsonContent;
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(result);
                    }

                }
            }
            catch (Exception ex)
            {
            }
            return picklistDataobject;
        }
        #endregion
    }
}
