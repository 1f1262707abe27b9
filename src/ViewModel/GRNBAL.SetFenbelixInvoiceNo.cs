/*
 * Sends a "SetProperty" request to the server's dms/apply endpoint to set the FenbelixInvoiceNo
 * property of a purchase invoice document named by its guid, and returns the parsed reply. The
 * session cookies come from the last logged-in user that ANLoginManager returns. A non-success
 * status or any exception leaves the empty default object as the result.
 */
using Android.Content;
using Android.Net.Wifi;
using Android.Text.Format;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelvoBex.ViewModel
{
    public partial class GRNBAL
    {
        public async Task<SetPropertyStockPointList> SetFenbelixInvoiceNoValue(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Returned unchanged when the status is not a success or anything throws, so callers
            // get an empty object instead of the server's reply.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // With handler cookies off, the manually added Cookie header below is sent as
                // written instead of being taken over by the handler's cookie container.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    UserInfo _userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    dynamic dataObject = new System.Dynamic.ExpandoObject();
                    // Trim throws on a null token, key or guid; the catch below then yields the
                    // empty default.
                    dataObject.AuthenticationToken = authenticationToken.Trim();
                    dataObject.ManagerKey = managerKey.Trim();
                    dataObject.EntityType = "PurchaseInvoiceDocument";
                    dataObject.EntityID = "";
                    dataObject.EntityViewID = "1000068";
                    dataObject.ActionType = "SetProperty";
                    dataObject.PropertyName = "FenbelixInvoiceNo";
                    dataObject.PropertyStringValue = propertyStringValue;
                    dataObject.Guid = guid.Trim();
                    dataObject.ParentGuid = "";
                    dataObject.RelationName = "";
                    string URL = AppSetting.apiURL + "dms/apply";
                    string json = Newtonsoft.Json.JsonConvert.SerializeObject(dataObject);
                    var data = new StringContent(json);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + _userInfo.CookiesAuthenticationToken + "; SessionKey=" + _userInfo.SessionKey + ";AWSELB=" + _userInfo.AWSELB ?? "");
                    // StringContent defaults to text/plain, so the JSON type is set explicitly.
                    data.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (HttpResponseMessage response = await client.PostAsync(URL, data))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string responseBody;
                            {
                                responseBody = await response.Content.ReadAsStringAsync();
                            }
                            // Only a success status reaches here, and the deserialized body
                            // replaces the empty default.
                            stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseBody);
                        }
                    }
                }
            } catch (Exception ex) {
            }
            return stockPointDataobject;
        }
    }
}
