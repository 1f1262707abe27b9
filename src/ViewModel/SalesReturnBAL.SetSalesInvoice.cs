using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using MelvoBex.Utils;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using System.Net.Http.Headers;
using System.Dynamic;

namespace MelvoBex.ViewModel
{
public partial class SalesReturnBAL
    {

/// <summary>
/// web service call to set the values Sales Invoice doc
/// </summary>
public async Task<SetPropertyDispatch> SetSalesInvoicelistValues(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
            // Starts as an empty default object, so a non-success status or any exception thrown
            // inside the try still returns a non-null result.
            SetPropertyDispatch picklistDataobject = new SetPropertyDispatch();
            try
            {
                UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                using (var handler = new HttpClientHandler { UseCookies = false })
                using (var client = new HttpClient(handler))
                {
                    // The anonymous object's property names become the JSON keys. It asks for the
                    // CreateFrom property to be set on a SaleReturnRequisitionDocument. Token, key
                    // and guid are trimmed, but propertyStringValue is sent exactly as passed.
                    var jsonObject = new
                    {

                        AuthenticationToken = authenticationToken.Trim(),
                        ManagerKey = managerKey.Trim(),
                        EntityType = "SaleReturnRequisitionDocument",
                        EntityID = "",
                        EntityViewID = "1000044",
                        ActionType = "SetProperty",
                        PropertyName = "CreateFrom",
                        PropertyStringValue = propertyStringValue,
                        Guid = guid.Trim(),
                        ParentGuid = "",
                        RelationName = "",
                    };
                    string apiurl = AppSetting.apiURL + "dms/apply";
                    var dataAsString = JsonConvert.SerializeObject(jsonObject);
                    var content = new StringContent(dataAsString);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + user.CookiesAuthenticationToken + "; SessionKey=" + user.SessionKey + ";AWSELB=" + user.AWSELB ?? "");
                    // StringContent defaults to text/plain, so the JSON media type is set
                    // explicitly on the content headers.
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    var result = await client.PostAsync(apiurl, content);
                    if (result.IsSuccessStatusCode)
                    {
                        var res = await result.Content.ReadAsStringAsync();
                        // Only a success status replaces the default object with the deserialized
                        // response body.
                        picklistDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(res);
                    }
                }
            }
            catch (Exception e)
            {

            }
            return picklistDataobject;
        }
    }
}
