/*
 * Posts a customer selection to the "dms/apply" endpoint and returns the stock-point list parsed
 * from the reply. The request body mixes the caller's arguments with fixed values from
 * CommonMethods.AppSetting. The Cookie header is built from the last logged-in user's session
 * values. Any exception or non-success status gives back an empty list instead of throwing.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {

        public async Task<SetPropertyStockPointList> GetDetailbasedonCustomerSelection(string authenticationToken, string managerKey, long propertyStringValue,string guid)
        {
            // Created before the try so this empty list is what gets returned when the request
            // fails, throws or gets a non-success status.
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            try
            {
                // Supplies the cookie values used below; if this returns null, the dereference
                // when building the header throws and the catch swallows it.
                UserInfo lastUser = ANLoginManager.getInstance().GetLastLoggedUser();


                var handler = new HttpClientHandler();
                // Turning off cookie handling makes the client send the hand-built Cookie header
                // as written.
                handler.UseCookies = false;
                using (var client = new System.Net.Http.HttpClient(handler))
                {

                    // The ExpandoObject's member names become the JSON keys. Trim throws on a null
                    // argument, and the catch handles that too.
                    dynamic obj = new System.Dynamic.ExpandoObject();
                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = CommonMethods.AppSetting.setPropertyCustomerEntityType;
                    obj.EntityID = "";
                    obj.EntityViewID = CommonMethods.AppSetting.setPropertyCustomerEntityViewID;
                    obj.ActionType = CommonMethods.AppSetting.setPropertyCustomerActionType;
                    obj.PropertyName = CommonMethods.AppSetting.setPropertyCustomerPropertyName;
                    obj.PropertyStringValue = propertyStringValue;
                    obj.Guid = guid.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";

                    var url = CommonMethods.AppSetting.apiURL + "dms/apply";
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastUser.CookiesAuthenticationToken + "; SessionKey=" + lastUser.SessionKey + ";AWSELB=" + lastUser.AWSELB ?? "");
                    var content = new StringContent(JsonConvert.SerializeObject(obj));
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var resultObj = await client.PostAsync(url, content);
                    // On a non-success status the empty list stays in place.
                    if (resultObj.IsSuccessStatusCode)
                    {
                        var responseString = await resultObj.Content.ReadAsStringAsync();
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(responseString);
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
