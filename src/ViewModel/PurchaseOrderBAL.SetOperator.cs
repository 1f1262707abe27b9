/*
 * Sends one SetProperty action to the dms/apply endpoint, setting RequestingContactID on the
 * purchase order document that the guid identifies. The JSON body carries the caller's token,
 * manager key and value. Session cookies come from the last logged-in user. The parsed response is
 * returned, or an empty SetPropertyStockPointList when the call does not succeed.
 */
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
        public async Task<SetPropertyStockPointList> SetOperartorList(string authenticationToken, string managerKey,
                                                                                   string propertyStringValue, string guid)
        {
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                var UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                var handler = new HttpClientHandler();
                // With handler cookies off, the Cookie header added by hand below is sent as
                // written rather than coming from the handler's own cookie store.
                handler.UseCookies = false;
                using (HttpClient client = new HttpClient(handler))
                {

                    // An ExpandoObject serializes to a JSON object whose keys are exactly the
                    // property names assigned here.
                    dynamic datavalue = new System.Dynamic.ExpandoObject();
                    datavalue.AuthenticationToken = authenticationToken.Trim();
                    datavalue.ManagerKey = managerKey.Trim();
                    datavalue.EntityType = "PurchaseOrderDocument";
                    datavalue.EntityID = "";
                    datavalue.EntityViewID = "1000011";
                    datavalue.ActionType = "SetProperty";
                    datavalue.PropertyName = "RequestingContactID";
                    datavalue.PropertyStringValue = propertyStringValue;
                    // Trim is called on the token, key and guid, so none of them may be null;
                    // propertyStringValue is sent untrimmed.
                    datavalue.Guid = guid.Trim();
                    datavalue.ParentGuid = "";
                    datavalue.RelationName = "";

                    string RequestURL = AppSetting.apiURL + "dms/apply";
                    var json = JsonConvert.SerializeObject(datavalue);
                    var content = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + UserInfo.CookiesAuthenticationToken + "; SessionKey=" +
                        UserInfo.SessionKey + ";AWSELB=" + UserInfo.AWSELB ?? "");
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response = await client.PostAsync(RequestURL, content);
                    // Only a success status is deserialized; any other status returns the empty
                    // object created at the start.
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseBody);
                    }

                }
            }
            catch (Exception ex)
            {
            }
            return stockPointDataobject;
        }
    }
}
