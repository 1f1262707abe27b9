/*
 * Wraps JSON POST calls to a document service for dispatch documents, each returning a model
 * object deserialized from the response. Every method runs the same path: read the last logged-in
 * user, build an ExpandoObject body with the tokens and fixed entity or view IDs, post it to
 * apiURL plus an endpoint (dms/Query, Dms/Create, Dms/Update or dms/apply), and deserialize the
 * body on a success status. Session cookies are sent by hand in a Cookie header built from the
 * stored user. Errors raised inside the try blocks come back as an empty model instance rather
 * than an exception. The apply methods pick their target by a Guid the caller passes in, and the
 * two public fields keep the last result of the methods that assign them.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;

namespace MelvoBex.ViewModel
{
    /// <summary>
    /// No HTTP state lives between calls, because each method builds and disposes its own client;
    /// the only state shared across calls is the two public result fields.
    /// </summary>
    public class DispatchBAL
    {
        /// <summary>
        /// Last result of GetDisPatchList. Each call resets it to a new empty DispatchList before
        /// the request, so after a failed request it holds an empty list rather than the previous
        /// page.
        /// </summary>
        public DispatchList dispatchObject = null;
        /// <summary>
        /// Shared by GetInfoForNewDispatch and GetInformationByID: whichever ran last leaves its
        /// result here, and each resets it to an empty object before posting.
        /// </summary>
        public NewDispatchlist newDispatchlist = null;

        /// <summary>
        /// Fetches one page of the list view for a company. currentPageNo is sent as a JSON number,
        /// while PageSize goes out as the string "50". A null token or manager key makes Trim
        /// throw; that, like any network or JSON error, is caught, and the empty list set at the
        /// start is returned.
        /// </summary>
        public async Task<DispatchList> GetDisPatchList(string authenticationToken, string managerKey, long companyID, int currentPageNo)
        {
            try
            {
                // Read inside the try, so a failing lookup, or a null user dereferenced in the
                // Cookie header, ends in the empty-list return instead of reaching the caller.
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                dispatchObject = new DispatchList();
                // With UseCookies set to false, the handler does not manage cookies itself, which
                // lets the hand-built Cookie header below be sent as written.
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    // ExpandoObject lets the body be built from named properties, which Json.NET
                    // serializes as a flat JSON object with exactly these keys.
                    dynamic obj = new ExpandoObject();

                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.FieldID = "";
                    obj.ViewID = "1000049";
                    obj.FilterCompanyID = companyID;
                    obj.SelectString = "";
                    obj.FilterString = "";
                    obj.SortString = "";
                    // IsDistinct and PageSize are assigned as strings, so they go out as JSON
                    // strings, not as a boolean and a number.
                    obj.IsDistinct = "false";
                    obj.PageNumber = currentPageNo;
                    obj.PageSize = "50";

                    // The endpoint is appended straight to the configured base URL with no
                    // separator added, so the base URL must already end with one.
                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";
                    var objData = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(objData);
                    // Built from the stored user: tokens A, S and E give "AuthenticationToken=A;
                    // SessionKey=S;AWSELB=E". The header is added to this client only, so it does
                    // not carry over to other calls.
                    client.DefaultRequestHeaders.Add("Cookie","AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "" );
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
                    var response = await client.PostAsync(apiUrl, content);
                    // On a non-success status the body is never read, and the empty list from the
                    // start is returned.
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        // Replaces the field. If the body is the JSON literal null, Json.NET
                        // yields null, and that is what the caller receives.
                        dispatchObject = JsonConvert.DeserializeObject<DispatchList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return dispatchObject;
        }

        /// <summary>
        /// Runs the same query as GetDisPatchList but filters by a keyword across three name
        /// columns, with PageNumber sent as an empty string. The result goes to a local object, so
        /// dispatchObject is left untouched.
        /// </summary>
        public async Task<DispatchList> GetDispatchListBasedOnSearchKey(string authenticationToken, string managerKey,string searchKeyword,long companyID)
        {
            // This lookup sits outside the try, so anything it throws reaches the caller instead
            // of becoming an empty result.
            UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
            DispatchList searchResult = new DispatchList();
            try
            {
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {

                    dynamic obj = new ExpandoObject();

                    // Doubles single quotes so the keyword stays inside the quoted like patterns;
                    // O'Neil becomes O''Neil. A null keyword becomes empty, giving patterns of
                    // '%%'.
                    string safeKeyword = (searchKeyword ?? "").Replace("'", "''");

                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.FieldID = "";
                    obj.ViewID = "1000049";
                    obj.FilterCompanyID = companyID;
                    obj.SelectString = "";
                    // For the keyword ab this produces: DocName like '%ab%' OR BranchName like
                    // '%ab%' OR ContactName like '%ab%'.
                    obj.FilterString = "DocName like '%" + safeKeyword + "%' OR BranchName like '%" + safeKeyword + "%' OR ContactName like '%" + safeKeyword + "%'";
                    obj.SortString = "";
                    obj.IsDistinct = "false";
                    // Sent as an empty string, unlike the numeric page number in the paged list
                    // call.
                    obj.PageNumber = "";
                    obj.PageSize = "50";

                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";
                    var objData = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
                    var response = await client.PostAsync(apiUrl, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        searchResult = JsonConvert.DeserializeObject<DispatchList>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return searchResult;
        }

        /// <summary>
        /// Posts to Dms/Create with EntityID "0" and the same EntityViewID that the apply calls
        /// use. The response is stored in newDispatchlist as well as returned.
        /// </summary>
        public async Task<NewDispatchlist> GetInfoForNewDispatch(string authenticationToken, string managerKey, long companyID)
        {
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                // Reset before the request, so a failure returns an empty object and not whatever
                // GetInformationByID last left in the field.
                newDispatchlist = new NewDispatchlist();
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic obj = new ExpandoObject();

                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "DispatchDocument";
                    obj.EntityID = "0";
                    obj.CompanyID = companyID;
                    obj.EntityViewID = "1000052";
                    
                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "Dms/Create";
                    var objData = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
                    var response = await client.PostAsync(apiUrl, content);
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return newDispatchlist;
        }

   

		/// <summary>
		/// Queries a specific FieldID against the view used by the create and update calls, rather
		/// than the list view. The result goes to a local object, so neither shared field changes.
		/// </summary>
		public async Task<DispatchList> GetPicklistInNewDispatch(string authenticationToken, string managerKey, long companyID)
		{
			DispatchList dispatchlistObject = new DispatchList();
			try
			{
				UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
				using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
				{

					dynamic obj = new ExpandoObject();

					obj.AuthenticationToken = authenticationToken.Trim();
					obj.ManagerKey = managerKey.Trim();
					obj.FieldID = "1000935";
					obj.ViewID = "1000052";
					obj.FilterCompanyID = companyID;
					obj.SelectString = "";
					obj.FilterString = "";
					obj.SortString = "";
					obj.IsDistinct = "false";
					obj.PageNumber = "";
					obj.PageSize = "50";

					string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/Query";     
					var objData = JsonConvert.SerializeObject(obj);
					var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
					var response = await client.PostAsync(apiUrl, content);

					if (response.IsSuccessStatusCode)
					{
						string result = await response.Content.ReadAsStringAsync();

						dispatchlistObject = JsonConvert.DeserializeObject<DispatchList>(result);
					}
				}
			}
			catch (Exception ex)
			{
			}
			return dispatchlistObject;
		}

		/// <summary>
		/// Sends a SetProperty action to dms/apply that sets PicklistCreateFrom to
		/// propertyStringValue. EntityID stays empty, so the Guid is what selects the target. The
		/// value is sent untrimmed while the guid is trimmed; a null guid throws inside the try and
		/// yields an empty result.
		/// </summary>
		public async Task<SetPropertyDispatch> SetPicklistValues(string authenticationToken, string managerKey, string propertyStringValue, string guid)
        {
			SetPropertyDispatch picklistDataobject = new SetPropertyDispatch();
			try
			{
				UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
				using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
				{

					dynamic obj = new ExpandoObject();

					obj.AuthenticationToken = authenticationToken.Trim();
					obj.ManagerKey = managerKey.Trim();
					obj.EntityType = "DispatchDocument";
					obj.EntityID = "";
					obj.EntityViewID = "1000052";
					obj.ActionType = "SetProperty";
					obj.PropertyName = "PicklistCreateFrom";
					obj.PropertyStringValue = propertyStringValue;
					// Trimmed so surrounding whitespace does not turn the Guid into a different
					// key.
					obj.Guid = guid.Trim();
					obj.ParentGuid = "";
					obj.RelationName = "";


                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/apply";
					var objData = JsonConvert.SerializeObject(obj);
					var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
					var response = await client.PostAsync(apiUrl, content);

					// On a non-success status the body is not read, so any server error details
					// are dropped and the empty object is returned.
					if (response.IsSuccessStatusCode)
					{
						string result = await response.Content.ReadAsStringAsync();
						picklistDataobject = JsonConvert.DeserializeObject<SetPropertyDispatch>(result);
					}
				}
			}
			catch (Exception ex)
			{
			}
			return picklistDataobject;
		}

		/// <summary>
		/// Builds the same dms/apply request with ActionType Save and no property fields, keyed by
		/// the guid alone. The response is parsed into the same SetPropertyDispatch type that the
		/// property setters use.
		/// </summary>
		public async Task<SetPropertyDispatch> DataSaveInNewDespatch(string authenticationToken, string managerKey,string guid)
		{
			SetPropertyDispatch saveObject = new SetPropertyDispatch();
			try
			{
				UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
				using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
				{

					dynamic obj = new ExpandoObject();

					obj.AuthenticationToken = authenticationToken.Trim();
					obj.ManagerKey = managerKey.Trim();
					obj.EntityType = "DispatchDocument";
					obj.EntityID = "";
					obj.EntityViewID = "1000052";
                    obj.ActionType = "Save";
                    obj.Guid = guid.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";

                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/apply";
					var objData = JsonConvert.SerializeObject(obj);
					var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
					var response = await client.PostAsync(apiUrl, content);

					if (response.IsSuccessStatusCode)
					{
						string result = await response.Content.ReadAsStringAsync();
						saveObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(result);
					}
				}
			}
			catch (Exception ex)
			{
			}
			// Empty on any caught error or non-success status; otherwise whatever the save
			// response deserialized to.
			return saveObject;
		}

		/// <summary>
		/// Loads an existing dispatch by entityID through Dms/Update, matching
		/// GetInfoForNewDispatch except that the given ID replaces "0". It writes the same
		/// newDispatchlist field, so it overwrites any create result held there. entityID is sent
		/// untrimmed.
		/// </summary>
		public async Task<NewDispatchlist> GetInformationByID(string authenticationToken, string managerKey,long companyID,string entityID)
		{
			try
			{
				UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
				// Reset first, so a failed lookup returns an empty object rather than the previous
				// create or update result.
				newDispatchlist = new NewDispatchlist();
				using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
				{
					dynamic obj = new ExpandoObject();

					obj.AuthenticationToken = authenticationToken.Trim();
					obj.ManagerKey = managerKey.Trim();
					obj.EntityType = "DispatchDocument";
					obj.EntityID = entityID;
					obj.CompanyID = companyID;
					obj.EntityViewID = "1000052";

					string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "Dms/Update";
					var objData = JsonConvert.SerializeObject(obj);
					var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
					var response = await client.PostAsync(apiUrl, content);
					if (response.IsSuccessStatusCode)
					{
						string result = await response.Content.ReadAsStringAsync();

						newDispatchlist = JsonConvert.DeserializeObject<NewDispatchlist>(result);
					}
				}
			}
			catch (Exception ex)
			{
			}
			return newDispatchlist;
		}


        /// <summary>
        /// Sets PODDateTime through the same SetProperty request as SetPicklistValues. The string
        /// is sent exactly as given; this method does no date parsing or formatting.
        /// </summary>
        public async Task<SetPropertyDispatch> SetPODDateTime(string authenticationToken, string managerKey, string propertyStringValue, string rowGUID)
        {
            SetPropertyDispatch qtyObject = new SetPropertyDispatch();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic obj = new ExpandoObject();

                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "DispatchDocument";
                    obj.EntityID = "";
                    obj.EntityViewID = "1000052";
                    obj.ActionType = "SetProperty";
                    obj.PropertyName = "PODDateTime";
					obj.PropertyStringValue = propertyStringValue;
                    obj.Guid = rowGUID.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";


                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/apply";
                    var objData = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
                    var response = await client.PostAsync(apiUrl, content);

                    // A non-success status leaves the empty object created at the top, and the
                    // body is not read.
                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return qtyObject;
        }


        /// <summary>
        /// Sets TransporterName the same way as SetPODDateTime; only PropertyName differs, and the
        /// value is sent untrimmed.
        /// </summary>
        public async Task<SetPropertyDispatch> SetValueforTranspoterName(string authenticationToken, string managerKey, string propertyStringValue, string rowGUID)
        {
            SetPropertyDispatch qtyObject = new SetPropertyDispatch();
            try
            {
                UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                using (var client = new HttpClient(new HttpClientHandler() { UseCookies = false }))
                {
                    dynamic obj = new ExpandoObject();

                    obj.AuthenticationToken = authenticationToken.Trim();
                    obj.ManagerKey = managerKey.Trim();
                    obj.EntityType = "DispatchDocument";
                    obj.EntityID = "";
                    obj.EntityViewID = "1000052";
                    obj.ActionType = "SetProperty";
                    obj.PropertyName = "TransporterName";
                    obj.PropertyStringValue = propertyStringValue;
                    obj.Guid = rowGUID.Trim();
                    obj.ParentGuid = "";
                    obj.RelationName = "";


                    string apiUrl = MelvoBex.CommonMethods.AppSetting.apiURL + "dms/apply";
                    var objData = JsonConvert.SerializeObject(obj);
                    var content = new StringContent(objData);
                    client.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + userInfo.CookiesAuthenticationToken + "; SessionKey=" + userInfo.SessionKey + ";AWSELB=" + userInfo.AWSELB ?? "");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json"); 
                    var response = await client.PostAsync(apiUrl, content);

                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();
                        qtyObject = JsonConvert.DeserializeObject<SetPropertyDispatch>(result);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Empty on any caught error or non-success status; otherwise the deserialized apply
            // response, which may be null if the body is the JSON literal null.
            return qtyObject;
        }
    }
}
