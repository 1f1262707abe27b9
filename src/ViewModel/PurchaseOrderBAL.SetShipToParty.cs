/*
 * Sets the ShipToParty property of one purchase order document row and returns the server's parsed
 * reply. It builds a SetProperty request for the row's Guid and posts it as JSON to the configured
 * API's dms/apply endpoint. The request carries the last logged-in user's session values as a
 * Cookie header. A failed status or any exception leaves the returned object empty.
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
    public partial class PurchaseOrderBAL
    {

        public async Task<SetPropertyStockPointList> SetShipToParty(string authenticationToken ,string managerKey, string propertyStringValue, string rowGUID)
        {
            // Callers always get this fresh, empty object unless a successful response is parsed.
            SetPropertyStockPointList StockPointDataobject = new SetPropertyStockPointList();

            try
            {
                var LoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();

                var handlerP = new HttpClientHandler();
                // Turning cookie handling off keeps the handler's own cookie container from
                // replacing the Cookie header built by hand below.
                handlerP.UseCookies = false;
                using (var client = new HttpClient(handlerP))
                {
                    dynamic data = new System.Dynamic.ExpandoObject();

                    // A null token, manager key or row GUID throws here; the catch below then
                    // yields the empty result.
                    data.AuthenticationToken = authenticationToken.Trim();
                    data.ManagerKey = managerKey.Trim();
                    data.EntityType = "PurchaseOrderDocument";
                    data.EntityID = "";
                    data.EntityViewID = "1000011";
                    data.ActionType = "SetProperty";
                    data.PropertyName = "ShipToParty";
                    data.PropertyStringValue = propertyStringValue;
                    data.Guid = rowGUID.Trim();
                    data.ParentGuid = "";
                    data.RelationName = "";

                    var json = JsonConvert.SerializeObject(data);
                    var StockPointData = new StringContent(json);

                    // The session comes from the last logged-in user rather than from the method's
                    // arguments.
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + LoggedUser.CookiesAuthenticationToken + "; SessionKey=" + LoggedUser.SessionKey + ";AWSELB=" + LoggedUser.AWSELB ?? "");

                    StockPointData.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    HttpResponseMessage requestStockPoint = await client.PostAsync(AppSetting.apiURL + "dms/apply", StockPointData);

                    if (requestStockPoint.IsSuccessStatusCode)
                    {
                        var StockPointJsonResult = await requestStockPoint.Content.ReadAsStringAsync();

                        // This replaces the empty default only when the status code is a success.
                        StockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(StockPointJsonResult);
                        
                    }
                }
            }
            catch (Exception ex)
            {
            }


            return StockPointDataobject;
        }

    }
}
