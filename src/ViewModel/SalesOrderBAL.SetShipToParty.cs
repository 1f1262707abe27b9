using System;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    /// <summary>
    /// Stateless; each call opens its own HttpClient with cookie handling off so the session cookie
    /// is set by hand in the header.
    /// </summary>
    public partial class SalesOrderBAL
    {
        /// <summary>
        /// set ship to party partner details for sales order
        /// </summary>
        public async Task<SetPropertyStockPointList> SetShipToParty(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            //initialize the result object
            SetPropertyStockPointList stockPointDataobject = new SetPropertyStockPointList();
            // Any failure, including a null token, manager key or guid whose Trim throws, falls to
            // the catch and yields the empty result.
            try
            {
                //get user information
                UserInfo userInformation = ANLoginManager.getInstance().GetLastLoggedUser();

                //Call Rest api for getting data
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    //dynamic object 
                    dynamic expObject = new System.Dynamic.ExpandoObject();
                    // Token, manager key and guid are trimmed but the property value is sent
                    // exactly as given.
                    expObject.AuthenticationToken = authenticationToken.Trim();
                    expObject.ManagerKey = managerKey.Trim();
                    expObject.EntityType = "SaleOrderDocument";
                    expObject.EntityID = "";
                    expObject.EntityViewID = "1000034"; // layout id of sales order L2 view
                    expObject.ActionType = "SetProperty";
                    expObject.PropertyName = "ShipToPartyNo";
                    expObject.PropertyStringValue = propertyStringValue;
                    expObject.Guid = guid.Trim();
                    expObject.ParentGuid = "";
                    expObject.RelationName = "";
                   

                    //convert to url api
                    string requestUrl = CommonMethods.AppSetting.apiURL + "dms/apply"; //apply packet for applying values

                    //serialize object
                    var serializedobject = JsonConvert.SerializeObject(expObject);

                    //convert to string content
                    var content = new StringContent(serializedobject);

                    //add session and authentication token to header
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInformation.CookiesAuthenticationToken + "; SessionKey=" + userInformation.SessionKey + ";AWSELB=" + userInformation.AWSELB ?? "");

                    // Set on the content, not the client, because Content-Type is a content
                    // header; StringContent otherwise sends text/plain.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                    //send post http message
                    var response = await client.PostAsync(requestUrl, content);

                    // A non-success status is not an error here: the method returns the empty
                    // result without reading the body.
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        // A 2xx body that deserializes to null makes the method return null, not
                        // the empty object created above.
                        stockPointDataobject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(jsonString);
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
