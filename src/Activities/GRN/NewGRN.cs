/*
 * Builds a goods receipt on the server step by step. The first call, GetInfoForNewGRN, supplies
 * managerKey, entityKey and entityID. Only then are the four look-up spinners and the account
 * spinner filled, since their calls send managerKey. Each spinner pick and each line edit goes
 * through SetValue, whose reply replaces entityKey, the total and the lines list, so the screen
 * shows the server's latest state. Tapping a line copies it into the edit area; Set Line sends
 * those values for that line's GUID, and Save sends entityKey together with the entityID from the
 * first reply.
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

namespace MelvoBex.Activities.GRN
{
    /// <summary>
    /// New goods receipt against a stored purchase order: stock point, supplier invoice, the
    /// order (its pending lines come in), account, then each line's received and damaged
    /// quantities and damage reason, and Save.
    /// </summary>
    [Activity(Label = "New GRN")]
    public class NewGRN : DocumentActivity
    {
        /// <summary>
        /// entityID is assigned only from the first reply and never from SetValue, so Save sends
        /// that first value.
        /// </summary>
        string managerKey, entityKey, entityID;
        Spinner spinnerStockpoint, spinnerSupplierInvoice, spinnerPurchaseOrder, spinnerAccount, spinnerDamageReason;
        ListView listLines;
        /// <summary>
        /// Each SetValue reply replaces this list as a whole. ItemClick indexes into it, so it has
        /// to be the list the current adapter was built from.
        /// </summary>
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        /// <summary>
        /// Stays null until a line is tapped. Set Line shows "Select Material" and sends nothing
        /// while it is null.
        /// </summary>
        PicklistMaterialList selectedLine;
        TextView txtSelectedLine, txtTotal;
        EditText editTextReceivedQty, editTextDamagedQty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.new_grn);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            spinnerStockpoint = FindViewById<Spinner>(Resource.Id.spinnerStockpoint);
            spinnerSupplierInvoice = FindViewById<Spinner>(Resource.Id.spinnerSupplierInvoice);
            spinnerPurchaseOrder = FindViewById<Spinner>(Resource.Id.spinnerPurchaseOrder);
            spinnerAccount = FindViewById<Spinner>(Resource.Id.spinnerAccount);
            spinnerDamageReason = FindViewById<Spinner>(Resource.Id.spinnerDamageReason);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            editTextReceivedQty = FindViewById<EditText>(Resource.Id.editTextReceivedQty);
            editTextDamagedQty = FindViewById<EditText>(Resource.Id.editTextDamagedQty);
            txtTotal = FindViewById<TextView>(Resource.Id.txtTotal);

            // The row's ID is sent as a string. The supplier invoice and purchase order picks
            // below send other columns of the same row type.
            OnPick<StockpointTable>(spinnerStockpoint, row => SetValue(user => new GRNBAL().SetStockPointValue(user.AuthenticationToken, managerKey, Convert.ToString(row.ID), entityKey)));
            OnPick<StockpointTable>(spinnerSupplierInvoice, row => SetValue(user => new GRNBAL().SetFenbelixInvoiceNoValue(user.AuthenticationToken, managerKey, row.SupplierInvoiceNo, entityKey)));
            // The spinner shows each row's Name, but the pick sends its DocName.
            OnPick<StockpointTable>(spinnerPurchaseOrder, row => SetValue(user => new GRNBAL().SetPurchaseOrderReceiptValue(user.AuthenticationToken, managerKey, row.DocName, entityKey)));
            OnPick<TableList>(spinnerAccount, row => SetValue(user => new GRNBAL().SetAccountNovalue(user.AuthenticationToken, managerKey, Convert.ToString(row.ID), entityKey)));

            listLines.ItemClick += (c, e) =>
            {
                // e.Id is taken as the index into lines.
                selectedLine = lines[Convert.ToInt32(e.Id)];
                txtSelectedLine.Text = selectedLine.ItemCode;
                editTextReceivedQty.Text = selectedLine.VirtualQty;
                editTextDamagedQty.Text = selectedLine.QtyDamaged;
                // If no reason matches the line's ReasonForDamage, FindIndex returns -1, so
                // position 0, the prompt, is shown. This spinner has no OnPick handler, so the
                // selection sends nothing.
                Select<StockpointTable>(spinnerDamageReason, r => Convert.ToString(r.ID) == selectedLine.ReasonForDamage);
            };
            // The received quantity, then the damaged quantity, then the damage reason if one is
            // chosen; the first refusal stops it.
            FindViewById<Button>(Resource.Id.btnSetLine).Click += (c, e) =>
            {
                if (selectedLine == null)
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                    return;
                }
                // The GUID and the values are read now. The chain therefore targets this line even
                // though each reply replaces lines.
                var line = selectedLine.GUID;
                var received = editTextReceivedQty.Text.Trim();
                var damaged = editTextDamagedQty.Text.Trim();
                // Position 0 is the prompt, so no reason is sent. Otherwise the row at position -
                // 1 in lookups is the chosen reason, and its ID is sent as a string.
                var reason = spinnerDamageReason.SelectedItemPosition > 0 ? Convert.ToString(((StockpointTable)lookups[spinnerDamageReason][spinnerDamageReason.SelectedItemPosition - 1]).ID) : null;
                SetValue(user => new GRNBAL().SetValueforReceivedQTY(user.AuthenticationToken, managerKey, received, entityKey, line),
                    () => SetValue(user => new GRNBAL().SetValueforDamageQTY(user.AuthenticationToken, managerKey, damaged, entityKey, line),
                        () => { if (reason != null) SetValue(user => new GRNBAL().SetValueforDamageReason(user.AuthenticationToken, managerKey, reason, entityKey, line)); }));
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // Sends the entityID from the first reply together with the current entityKey.
                Call(user => new GRNBAL().DataSaveInNewGRN(user.AuthenticationToken, managerKey, entityKey, entityID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            Call(user => new GRNBAL().GetInfoForNewGRN(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), grn =>
                Outcome(grn.IsRequestSuccessful && grn.EntityDataMap?.Count > 0, grn.LastErrorMessage, () =>
                {
                    managerKey = grn.ManagerKey;
                    entityKey = grn.EntityDataMap[0].EntityKey;
                    entityID = Convert.ToString(grn.EntityDataMap[0].EntityID);
                    // These four calls and the account call start together, and each shows and
                    // hides the loading view on its own. The damage reason list is only read when
                    // Set Line is pressed.
                    GetList(spinnerStockpoint, "Select Stock Point", u => new GRNBAL().GetStockPointList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    GetList(spinnerSupplierInvoice, "Select Supplier Invoice", u => new GRNBAL().GetFenbelixInvoiceNoList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.SupplierInvoiceNo);
                    GetList(spinnerPurchaseOrder, "Select Purchase Order", u => new GRNBAL().GetPurchaseOrderORReceiptList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    GetList(spinnerDamageReason, "Select Damage Reason", u => new GRNBAL().GetDamageReasonList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    Call(u => new GRNBAL().GetAccountTypeList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerAccount, "Select Account", list.Data?.Table, r => r.Name));
                }));
        }

        /// <summary>
        /// Sends one change; on success the screen shows the lines and total the reply carries.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, Action next = null)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                var map = reply.EntityDataMap?.FirstOrDefault();
                if (map != null)
                {
                    entityKey = map.EntityKey;
                    // If the document or its total is missing, the text is just "Total ", since
                    // null concatenates as empty.
                    txtTotal.Text = "Total " + map.PurchaseInvoiceDocument?.FirstOrDefault()?.TotalAmount;
                    // lines is replaced so that later taps index the new list. A reply with no
                    // lines gives an empty list rather than null.
                    lines = map.PurchaseInvoiceLine ?? new List<PicklistMaterialList>();
                    // The adapter is rebuilt from the same list object that ItemClick indexes.
                    listLines.Adapter = new NewGRN_material_list_adapter(lines);
                }
                next?.Invoke();
            }));
        }
    }
}
