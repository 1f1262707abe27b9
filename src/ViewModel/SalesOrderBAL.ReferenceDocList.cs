/*
 * Fetches reference documents for a new sale by posting a query to the "dms/Query" endpoint and
 * deserializing the JSON reply. It reads session cookie values from the last logged-in user,
 * builds the request body from the given token, manager key and company ID plus field and view IDs
 * from app settings, and returns an empty ReferenceDocforNewSale when the call throws or returns a
 * non-success status.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel
{
    public partial class SalesOrderBAL
    {
          
        public async Task<ReferenceDocforNewSale> GetReferencedocList(string authenticationToken, string managerKey, long companyID)
        {
            // Starts as an empty instance so callers get an object, not null, whenever the request
            // or parsing does not complete.
            ReferenceDocforNewSale referencedocobject = new ReferenceDocforNewSale();
            try
            {
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                HttpClientHandler handler = new HttpClientHandler();
                // Automatic cookie handling is turned off so the Cookie header built by hand below
                // is what the request carries.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    dynamic reqParams = new ExpandoObject();
                    reqParams.AuthenticationToken = authenticationToken.Trim();
                    reqParams.ManagerKey = managerKey.Trim();
                    reqParams.FieldID = AppSetting.RefdocFieldID;
                    reqParams.ViewID = AppSetting.RefdocViewID;
                    reqParams.FilterCompanyID = companyID;
                    reqParams.SelectString = "";
                    reqParams.FilterString = "";
                    reqParams.SortString = "";
                    // These values are sent as strings; PageSize asks for fifty rows, and
                    // PageNumber is left empty.
                    reqParams.IsDistinct = "false";
                    reqParams.PageNumber = "";
                    reqParams.PageSize = "50";


                    string URL = AppSetting.apiURL + "dms/Query";
                    var jsonParams = Newtonsoft.Json.JsonConvert.SerializeObject(reqParams);
                    var content = new StringContent(jsonParams);

                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userinfo.CookiesAuthenticationToken + "; SessionKey=" + userinfo.SessionKey + ";AWSELB=" + userinfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    HttpResponseMessage response;
                    response = await client.PostAsync(URL, content);

                    if (response.IsSuccessStatusCode)
                    {
                        string strResult;
                        var result = await response.Content.ReadAsStringAsync();
                        strResult = result;
                        // The default object is replaced only here, so a deserialization error is
                        // caught below and the empty instance is returned.
                        referencedocobject = JsonConvert.DeserializeObject<ReferenceDocforNewSale>(strResult);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return referencedocobject;
        }
       
    }

   
}
