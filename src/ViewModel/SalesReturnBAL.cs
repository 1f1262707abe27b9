/*
 * Searches sales-return documents by posting a query to the dms/Query endpoint and deserializing
 * the reply into a DispatchList. The keyword is matched as a substring across document, branch and
 * contact names, and the request carries cookie values from the last logged-in user. Any exception
 * or non-success status yields an empty DispatchList instead of throwing.
 */
using System;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;

namespace MelvoBex.ViewModel

{
	public partial class SalesReturnBAL
	{

		public DispatchList dispatchObject;

		public NewDispatchlist newDispatchlist;

		public async Task<DispatchList> GetSalesReturnListBasedOnSearchKey(String authenticationToken, String managerKey, String searchKeyword, long companyID)
		{
			DispatchList searchResult = new DispatchList();
			try
			{
				UserInfo userInfoObj = ANLoginManager.getInstance().GetLastLoggedUser();
				// Handler cookies are turned off so that the Cookie header added by hand below is
				// what gets sent.
				var handler = new HttpClientHandler()
				{
					UseCookies = false
				};
				using (var client = new HttpClient(handler))
				{
					// Doubling single quotes keeps an apostrophe from ending the quoted literal,
					// so "O'Neil" becomes "O''Neil".
					var safeKeyword = searchKeyword?.Replace("'", "''");
					dynamic obj = new ExpandoObject();
					obj.AuthenticationToken = authenticationToken.Trim();
					obj.ManagerKey = managerKey.Trim();
					obj.FieldID = "";
					obj.ViewID = "1000043";
					obj.FilterCompanyID = companyID;
					obj.SelectString = "";
					// The percent signs on both sides make each of the three fields a contains
					// match.
					obj.FilterString = "DocName like '%" + safeKeyword + "%' OR BranchName like '%" + safeKeyword + "%' OR ContactName like '%" + safeKeyword + "%'";
					obj.SortString = "";
					obj.IsDistinct = "false";
					obj.PageNumber = "";
					// Requests a page of 50 rows with no page number given.
					obj.PageSize = "50";
					var url = AppSetting.apiURL + "dms/Query";
					var stringToken = JsonConvert.SerializeObject(obj);
					var content = new StringContent(stringToken);

					client.DefaultRequestHeaders.Add("Cookie",
					"AuthenticationToken=" + userInfoObj.CookiesAuthenticationToken + "; SessionKey=" + userInfoObj.SessionKey + ";AWSELB=" + userInfoObj.AWSELB ?? "");

					content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
					using (var response = await client.PostAsync(url, content))
					{
						if (response.IsSuccessStatusCode)
						{

							var strResult = await response.Content.ReadAsStringAsync();
							searchResult = JsonConvert.DeserializeObject<DispatchList>(strResult);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return searchResult;
		}
	}
}
