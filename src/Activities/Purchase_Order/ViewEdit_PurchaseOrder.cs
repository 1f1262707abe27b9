/*
 * Loads a stored purchase order by the ID in the intent and shows its header, total and lines. It
 * also offers Approve. The load reply sets the manager key, entity key and entity ID that Approve
 * sends, so Approve depends on the load having succeeded first.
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

namespace MelvoBex.Activities.Purchase_Order
{
    /// <summary>
    /// A stored purchase order: its header and lines, and Approve.
    /// </summary>
    [Activity(Label = "Purchase Order")]
    public class ViewEdit_PurchaseOrder : DocumentActivity
    {
        /// <summary>
        /// These stay null until the load succeeds; Approve sends whatever they hold at the moment
        /// it is pressed.
        /// </summary>
        string managerKey, entityKey, entityID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_purchase_order);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            // The status text comes from the intent rather than from the server reply.
            FindViewById<TextView>(Resource.Id.txtStatus).Text = Intent.GetStringExtra("statusName");
            FindViewById<Button>(Resource.Id.btnApprove).Click += (c, e) =>
            {
                // On success the server's message is shown and the screen closes.
                Call(user => new PurchaseOrderBAL().SetPropertyApprove(user.AuthenticationToken, managerKey, entityKey, entityID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The order ID is passed on as the text from the intent, with no conversion.
            Call(user => new PurchaseOrderBAL().GetInformationByPurchaseOrderID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Intent.GetStringExtra("POListID")), order =>
                Outcome(order.IsRequestSuccessful && order.EntityDataMap?.Count > 0, order.LastErrorMessage, () =>
                {
                    // Only the first entity map is used; the condition above ensures there is at
                    // least one.
                    var map = order.EntityDataMap[0];
                    managerKey = order.ManagerKey;
                    entityKey = map.EntityKey;
                    entityID = Convert.ToString(map.EntityID);
                    var header = map.PurchaseOrderDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0];
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.BillingTypeName + " | " + header.RequestingContactName;
                        FindViewById<TextView>(Resource.Id.txtTotal).Text = "Total " + header.TotalAmount;
                    }
                    // No callback: the lines are read-only and show no delete icon.
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new NewPurchase_order_materialItem_Adapter(map.PurchaseOrderLine ?? new List<PicklistMaterialList>(), null);
                }));
        }
    }
}
