/*
 * Builds a new sales return on the server from a chosen sales invoice. OnCreate asks for a new
 * return, keeps its manager and entity keys, then loads the invoice and return reason lists.
 * Picking an invoice, setting a line and deleting a line all go through SetValue. SetValue redraws
 * the returnable lines from the reply and clears the selection when its line is gone. Setting a
 * line sends the quantity and, only once that is accepted, the chosen reason. Save sends both keys
 * and shows the server's message on success.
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

namespace MelvoBex.Activities.SalesReturn
{
    /// <summary>
    /// New sales return from an invoice: its returnable lines come in, each gets a quantity and a
    /// return reason or is deleted, then Save.
    /// </summary>
    [Activity(Label = "New Sales Return")]
    public class AddNewSalesReturnItem : DocumentActivity, SRMaterialInterface
    {
        /// <summary>
        /// Both keys are null until the new-return reply arrives. SetValue replaces entityKey from
        /// each accepted reply that carries a map.
        /// </summary>
        string managerKey, entityKey;
        ListView listLines;
        /// <summary>
        /// This is the list listLines shows, and a tapped row's item id is used as an index into
        /// it.
        /// </summary>
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        PicklistMaterialList selectedLine;
        TextView txtSelectedLine;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_sales_return);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var spinnerSalesInvoice = FindViewById<Spinner>(Resource.Id.spinnerSalesInvoice);
            var spinnerReturnReason = FindViewById<Spinner>(Resource.Id.spinnerReturnReason);
            txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            var editTextQty = FindViewById<EditText>(Resource.Id.editTextQty);
            listLines = FindViewById<ListView>(Resource.Id.listLines);

            // The invoice is sent by its DocName, and its returnable lines arrive in the reply.
            OnPick<DispatchTable>(spinnerSalesInvoice, row => SetValue(user => new SalesReturnBAL().SetSalesInvoicelistValues(user.AuthenticationToken, managerKey, row.DocName, entityKey)));
            listLines.ItemClick += (c, e) =>
            {
                selectedLine = lines[Convert.ToInt32(e.Id)];
                txtSelectedLine.Text = selectedLine.ItemCode;
                editTextQty.Text = selectedLine.Qty;
                // The reason spinner moves to the row whose ID, as a string, equals the line's
                // CancellationType.
                Select<DispatchTable>(spinnerReturnReason, r => Convert.ToString(r.ID) == selectedLine.CancellationType);
            };
            // The quantity, then the return reason if one is chosen; a refused quantity stops it.
            FindViewById<Button>(Resource.Id.btnSetLine).Click += (c, e) =>
            {
                if (selectedLine == null)
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                    return;
                }
                // GUID, quantity and reason are all read now, before any request. SetValue may
                // clear selectedLine, and the user may change the fields, before the chained
                // reason call runs.
                var line = selectedLine.GUID;
                var qty = editTextQty.Text.Trim();
                // Position 0 is the prompt row, so position 3 reads entry 2 of this spinner's rows
                // in lookups. While the prompt is still chosen, reason stays null and no reason is
                // sent.
                var reason = spinnerReturnReason.SelectedItemPosition > 0 ? Convert.ToString(((DispatchTable)lookups[spinnerReturnReason][spinnerReturnReason.SelectedItemPosition - 1]).ID) : null;
                // The reason call sits in next, so a refused quantity means no reason request is
                // made.
                SetValue(user => new SalesReturnBAL().SetValueforSalesRetunQTY(user.AuthenticationToken, managerKey, qty, entityKey, line),
                    () => { if (reason != null) SetValue(user => new SalesReturnBAL().SetReturnReasonValues(user.AuthenticationToken, managerKey, reason, entityKey, line)); });
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                Call(user => new SalesReturnBAL().DataSaveInNewSalesReturn(user.AuthenticationToken, managerKey, entityKey),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // At least one EntityDataMap entry is required, because its EntityKey is read at once.
            Call(user => new SalesReturnBAL().GetInfoForNewSalesReturn(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), salesReturn =>
                Outcome(salesReturn.IsRequestSuccessful && salesReturn.EntityDataMap?.Count > 0, salesReturn.LastErrorMessage, () =>
                {
                    managerKey = salesReturn.ManagerKey;
                    entityKey = salesReturn.EntityDataMap[0].EntityKey;
                    Call(u => new SalesReturnBAL().GetSalesInvoicelist(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerSalesInvoice, "Select Sales Invoice", list.Data?.Table, r => r.DocName + " | " + r.ContactName));
                    Call(u => new SalesReturnBAL().GetReturnReasonList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerReturnReason, "Select Return Reason", list.Data?.Table, r => r.Name));
                }));
        }

        /// <summary>
        /// Sends one change; on success the screen shows the lines the reply carries, and a
        /// selected line that is no longer among them is no longer selected.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyDispatch>> call, Action next = null)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                var map = reply.EntityDataMap?.FirstOrDefault();
                // A reply without a map leaves the lines and the selection alone, but next still
                // runs.
                if (map != null)
                {
                    entityKey = map.EntityKey;
                    lines = map.SaleReturnRequisitionLine ?? new List<PicklistMaterialList>();
                    listLines.Adapter = new NewSalesReturn_ListItems_MaterialDetails_Adapter(lines, this);
                    // For example, a line deleted on the server is missing from the new lines, so
                    // its GUID finds no match and the selection and its label are cleared. The
                    // quantity field keeps its text.
                    if (selectedLine != null && !lines.Any(l => l.GUID == selectedLine.GUID))
                    {
                        selectedLine = null;
                        txtSelectedLine.Text = "";
                    }
                }
                next?.Invoke();
            }));
        }

        /// <summary>
        /// Deletes are reported by the line adapter through SRMaterialInterface, and only the guid
        /// goes to the server. If the deleted line was the selected one, SetValue clears the
        /// selection.
        /// </summary>
        public void deleteListitem(string itemCode, string guid)
        {
            SetValue(user => new SalesReturnBAL().DeleteItemfromMaterialItemList(user.AuthenticationToken, managerKey, guid, entityKey));
        }
    }
}
