/*
 * Creates a purchase return on the server. The first reply supplies the keys, and after that the
 * stock point, purchase invoice and operator lists are loaded. Choosing an invoice sends its
 * document name, and the reply carries the invoice's lines. SetValue shows those lines and keeps
 * the entity key current. A line's return quantity and remarks are sent one after the other. Save
 * sends the latest entity key with the entity ID from the first reply.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Purchase_Retrun
{
    /// <summary>
    /// New purchase return from a stored purchase invoice (goods receipt): the invoice's lines
    /// come in, each gets a return quantity and remarks, then Save.
    /// </summary>
    [Activity(Label = "New Purchase Return")]
    public class New_purchase_return : DocumentActivity
    {
        /// <summary>
        /// All three are null until the first reply arrives; entityKey is replaced again by every
        /// SetValue reply.
        /// </summary>
        string managerKey, entityKey, entityID;
        Spinner spinnerStockpoint, spinnerPurchaseInvoice, spinnerOperator;
        ListView listLines;
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        PicklistMaterialList selectedLine;
        TextView txtSelectedLine;
        EditText editTextQty, editTextRemarks;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.new_purchase_return);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            spinnerStockpoint = FindViewById<Spinner>(Resource.Id.spinnerStockpoint);
            spinnerPurchaseInvoice = FindViewById<Spinner>(Resource.Id.spinnerPurchaseInvoice);
            spinnerOperator = FindViewById<Spinner>(Resource.Id.spinnerOperator);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            editTextQty = FindViewById<EditText>(Resource.Id.editTextQty);
            editTextRemarks = FindViewById<EditText>(Resource.Id.editTextRemarks);

            // The invoice is sent by its DocName; the success reply brings the return lines that
            // the list then shows.
            OnPick<StockpointTable>(spinnerPurchaseInvoice, row => SetValue(user => new PurchaseReturnBAL().SetPurchaseInvoiceNoValue(user.AuthenticationToken, managerKey, row.DocName, entityKey)));
            // The operator's ID is sent as text.
            OnPick<StockpointTable>(spinnerOperator, row => SetValue(user => new PurchaseReturnBAL().SetOperatorValue(user.AuthenticationToken, managerKey, Convert.ToString(row.ID), entityKey)));
            listLines.ItemClick += (c, e) =>
            {
                // The adapter's item ID indexes lines; the boxes are prefilled with the line's
                // current return quantity and remarks.
                selectedLine = lines[Convert.ToInt32(e.Id)];
                txtSelectedLine.Text = selectedLine.ItemCode;
                editTextQty.Text = selectedLine.Qty;
                editTextRemarks.Text = selectedLine.CancellationRemarks;
            };
            // The return quantity, then the remarks; a refused quantity stops it.
            FindViewById<Button>(Resource.Id.btnSetLine).Click += (c, e) =>
            {
                if (selectedLine == null)
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                    return;
                }
                // The GUID and both texts are read before the first call, so the remarks reach the
                // same line with the text typed at click time, even after the quantity reply has
                // replaced lines.
                var line = selectedLine.GUID;
                var qty = editTextQty.Text.Trim();
                var remarks = editTextRemarks.Text.Trim();
                SetValue(user => new PurchaseReturnBAL().SetValueforReturnQty(user.AuthenticationToken, managerKey, qty, entityKey, line),
                    () => SetValue(user => new PurchaseReturnBAL().SetValueforRemarks(user.AuthenticationToken, managerKey, remarks, entityKey, line)));
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // The entity ID from the first reply goes with the latest entity key; on success
                // the message is shown and the screen closes.
                Call(user => new PurchaseReturnBAL().DataSaveInNewPurchaseReturn(user.AuthenticationToken, managerKey, entityKey, entityID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The profile manager key opens the new return; every later call uses the manager key
            // this reply returns.
            Call(user => new PurchaseReturnBAL().GetInfoForNewPurchaseReturn(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), purchaseReturn =>
                Outcome(purchaseReturn.IsRequestSuccessful && purchaseReturn.EntityDataMap?.Count > 0, purchaseReturn.LastErrorMessage, () =>
                {
                    managerKey = purchaseReturn.ManagerKey;
                    entityKey = purchaseReturn.EntityDataMap[0].EntityKey;
                    entityID = Convert.ToString(purchaseReturn.EntityDataMap[0].EntityID);
                    // The lists are requested only after the keys are stored, because their
                    // lambdas read managerKey when they run.
                    GetList(spinnerStockpoint, "Select Stock Point", u => new PurchaseReturnBAL().GetStockPointList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    GetList(spinnerPurchaseInvoice, "Select Purchase Invoice", u => new PurchaseReturnBAL().GetPurchaseInvoiceList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    GetList(spinnerOperator, "Select Operator", u => new PurchaseReturnBAL().GetOperatorList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                }));
        }

        /// <summary>
        /// Sends one change; on success the screen shows the lines the reply carries.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, Action next = null)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                // Only the first entity map of the reply is used; a reply without one leaves the
                // screen as it was.
                var map = reply.EntityDataMap?.FirstOrDefault();
                if (map != null)
                {
                    entityKey = map.EntityKey;
                    // A missing line list becomes an empty one, so the click lookup never receives
                    // null.
                    lines = map.PurchaseRetRequisitionLine ?? new List<PicklistMaterialList>();
                    listLines.Adapter = new Purchase_material_listItem_Adapter(lines);
                }
                // The follow-up step runs after the refresh and uses the entity key that refresh
                // just stored.
                next?.Invoke();
            }));
        }
    }
}
