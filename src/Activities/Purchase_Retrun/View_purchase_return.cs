/*
 * Loads a stored purchase return by the numeric ID in the intent and shows its header and lines in
 * read-only form. It adds a summary text that gives the status followed by each line's approved
 * quantity.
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

namespace MelvoBex.Activities.Purchase_Retrun
{
    /// <summary>
    /// A stored purchase return: its header and lines.
    /// </summary>
    [Activity(Label = "Purchase Return")]
    public class View_purchase_return : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_purchase_return);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // Convert.ToInt64 turns a missing extra into 0 and throws FormatException on text that
            // is not a number.
            Call(user => new PurchaseReturnBAL().GetInformationByListItemID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Convert.ToInt64(Intent.GetStringExtra("ReturnListID"))), purchaseReturn =>
                Outcome(purchaseReturn.IsRequestSuccessful && purchaseReturn.EntityDataMap?.Count > 0, purchaseReturn.LastErrorMessage, () =>
                {
                    var map = purchaseReturn.EntityDataMap[0];
                    // Only the first header document is shown; without one, the header texts stay
                    // as the layout defines them.
                    var header = map.PurchaseRetRequisitionDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0];
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.CreateFrom + " | " + header.SupplierInvoiceNo + " | " + header.RequestingContactName;
                    }
                    var lines = map.PurchaseRetRequisitionLine ?? new List<PicklistMaterialList>();
                    // For lines A approved "5" and B with no approved quantity, this reads "status
                    // | A approved 5 | B approved 0"; a missing header leaves the text starting
                    // with " | ".
                    FindViewById<TextView>(Resource.Id.txtApproved).Text = header?.StatusName + " | " + string.Join(" | ", lines.Select(l => l.ItemCode + " approved " + (l.PRetApprovedQty ?? "0")));
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new Purchase_material_listItem_Adapter(lines);
                }));
        }
    }
}
