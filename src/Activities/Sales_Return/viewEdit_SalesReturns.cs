/*
 * Shows one stored sales return without allowing edits. OnCreate inflates the layout, wires the
 * back image to Finish, then hands Call a request built from the signed-in user's token, profile
 * key and default company and the intent's "SalesReturnListID" extra. The reply goes to Outcome
 * with a success test, the server's last error message and a step that fills the header texts and
 * the line list from the first entry of EntityDataMap.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Sales_Return
{
    /// <summary>
    /// A stored sales return: its header and lines.
    /// </summary>
    [Activity(Label = "Sales Return")]
    public class viewEdit_SalesReturns : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_sales_return);
            // progressBar is not declared here, so it comes from DocumentActivity; it is looked up
            // after SetContentView because FindViewById searches the inflated layout.
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // In the success test, `EntityDataMap?.Count > 0` is false for a null map as well as
            // an empty one, so both cases fail the test rather than throwing.
            Call(user => new SalesReturnBAL().GetInformationbyID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Intent.GetStringExtra("SalesReturnListID")), salesReturn =>
                Outcome(salesReturn.IsRequestSuccessful && salesReturn.EntityDataMap?.Count > 0, salesReturn.LastErrorMessage, () =>
                {
                    var map = salesReturn.EntityDataMap[0];
                    // With no header row the two texts keep whatever the layout gave them, but the
                    // material lines below are still bound.
                    var header = map.SaleReturnRequisitionDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        // Split('T')[0] keeps the text before the first T, the date part of a
                        // date-time string; a null DocDate stays null through ?. and joins as
                        // empty text.
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0] + " | " + header.StatusName;
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.ContactName + " | " + header.BranchName + " | " + header.ParentDocName + " | " + header.InvoiceDate?.Split('T')[0];
                    }
                    // No callback: the lines are read-only and show no delete icon.
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new NewSalesReturn_ListItems_MaterialDetails_Adapter(map.SaleReturnRequisitionLine ?? new List<PicklistMaterialList>(), null);
                }));
        }
    }
}
