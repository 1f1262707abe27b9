/*
 * Shows a stored goods receipt, fetched by the id passed in the intent: its header texts, total
 * and lines, with no way to change them.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.GRN
{
    /// <summary>
    /// A stored goods receipt: its header and lines.
    /// </summary>
    [Activity(Label = "GRN")]
    public class ViewGRN : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_grn);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The id extra is converted to a long inside the call. A non-numeric value throws
            // there and Call shows it as a toast, while a missing extra converts to 0.
            Call(user => new GRNBAL().GetInformationByListItemID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Convert.ToInt64(Intent.GetStringExtra("GRNlistID"))), grn =>
                Outcome(grn.IsRequestSuccessful && grn.EntityDataMap?.Count > 0, grn.LastErrorMessage, () =>
                {
                    var map = grn.EntityDataMap[0];
                    var header = map.PurchaseInvoiceDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        // Split('T')[0] keeps the part before the first 'T' of each date-time
                        // string. A null date adds nothing.
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0];
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.FenbelixCreateFrom + " | " + header.SupplierInvoiceNo + " | " + header.SupplierInvoiceDate?.Split('T')[0];
                        FindViewById<TextView>(Resource.Id.txtTotal).Text = "Total " + header.TotalAmount;
                    }
                    // A missing line list still gets an adapter, built over an empty list.
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new NewGRN_material_list_adapter(map.PurchaseInvoiceLine ?? new List<PicklistMaterialList>());
                }));
        }
    }
}
