/*
 * Sets the Qty property of one purchase order line, identified by its Guid and parent Guid,
 * through a single JSON post to the dms/apply endpoint, and returns the parsed reply.
 */
using Android.Preferences;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using static Android.Views.View;

namespace MelvoBex.ViewModel
{
    public partial class PurchaseOrderBAL
    {
		/// <summary>
		/// Any failure returns the empty object built at the start, with no error raised: a
		/// non-success status, or any exception, including a null argument reaching Trim.
		/// </summary>
		public async Task<SetPropertyStockPointList> SetValueforQTY(string authenticationToken, string managerKey, string propertyStringValue, string ParentGUid, string Guid)
		{
			SetPropertyStockPointList qtyObject = new SetPropertyStockPointList();
			try
			{
				UserInfo lastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
				HttpClientHandler httpClientHandler = new HttpClientHandler();
				// Cookie handling is turned off so that the Cookie header added by hand below is
				// sent as written.
				httpClientHandler.UseCookies = false;
				using (HttpClient httpClient = new HttpClient(httpClientHandler))
				{
					dynamic requestData = new System.Dynamic.ExpandoObject();
					requestData.AuthenticationToken = authenticationToken.Trim();
					requestData.ManagerKey = managerKey.Trim();
					requestData.EntityType = "PurchaseOrderLine";
					requestData.EntityID = "";
					requestData.EntityViewID = "1000011";
					requestData.ActionType = "SetProperty";
					requestData.PropertyName = "Qty";
					requestData.PropertyStringValue = propertyStringValue;
					requestData.Guid = Guid.Trim();
					requestData.ParentGuid = ParentGUid.Trim();
					requestData.RelationName = "PurchaseOrderLines";

					var url = AppSetting.apiURL + "dms/apply";

					var json = JsonConvert.SerializeObject(requestData);
					var content = new StringContent(json);
					// The header carries the stored authentication token, session key and AWSELB
					// value of the last logged-in user.
					httpClient.DefaultRequestHeaders.Add("Cookie", "AuthenticationToken=" + lastLoggedUser.CookiesAuthenticationToken + "; SessionKey=" + lastLoggedUser.SessionKey + ";AWSELB=" + lastLoggedUser.AWSELB ?? "");
					content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
					var response = await httpClient.PostAsync(url, content);
					if (response.IsSuccessStatusCode)
					{
						var result = await response.Content.ReadAsStringAsync();
						// Only a success status replaces the default object with the deserialised
						// body.
						qtyObject = JsonConvert.DeserializeObject<SetPropertyStockPointList>(result);
					}
				}

			}
			catch (Exception ex)
			{
			}
			return qtyObject;
		}
	}
}
