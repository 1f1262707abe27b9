/*
 * Shows one pick-list line that arrives as JSON and loads the cancellation types into a spinner.
 * On Confirm, it sends the confirmed quantity, the optional cancellation type, the remarks and the
 * optional confirm-all to the server as a chain of calls. Each call is started from the previous
 * call's Outcome callback. Every call addresses the same line through the manager key, the parent
 * key and the line's GUID, all taken from the intent extras, so those extras must come with the
 * line. Only the last step of the chain sets the Ok result and finishes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using Newtonsoft.Json;

namespace MelvoBex.Activities.Pick_List
{
    /// <summary>
    /// One generated pick-list line of the confirmation form: the confirmed quantity, a
    /// cancellation type and remarks, or confirm all; on success the line's ID goes back as
    /// "ItemID". Back returns nothing, so the line stays unconfirmed.
    /// </summary>
    [Activity(Label = "Picklist Confirmation")]
    public class Picklist_ConfirmationDetails_withFilter : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.picklist_confirmation_details);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            // The extra must hold a CustomEntity113 serialized as JSON; Newtonsoft rejects a null
            // string, so opening this screen without the extra fails here.
            var line = JsonConvert.DeserializeObject<CustomEntity113>(Intent.GetStringExtra("GetMaterialListbyView"));
            var managerKey = Intent.GetStringExtra("ManagerKeyforconfirmList");
            var parentKey = Intent.GetStringExtra("ParentGUidforconfirmList");
            var spinnerCancellationType = FindViewById<Spinner>(Resource.Id.spinnerCancellationType);
            var editTextConfirmedQty = FindViewById<EditText>(Resource.Id.editTextConfirmedQty);
            var editTextRemarks = FindViewById<EditText>(Resource.Id.editTextRemarks);
            var checkBoxConfirmAll = FindViewById<CheckBox>(Resource.Id.checkBoxConfirmAll);
            // Split('T')[0] keeps only the date part of an ISO date-time text; a null DocDate
            // yields null through ?., which the concatenation shows as an empty segment.
            FindViewById<TextView>(Resource.Id.txtDocName).Text = line.DocName + " | " + line.DocDate?.Split('T')[0] + " | " + line.SaleOrder + " | " + line.CustomerName;
            FindViewById<TextView>(Resource.Id.txtMaterial).Text = line.ItemCode + " | " + line.ItemName;
            FindViewById<TextView>(Resource.Id.txtQty).Text = "SO " + line.SOQty + " | Picked " + line.Qty + " | Cancelled " + line.TotalCancelQty + " | FOC " + (line.IsFocApplicable ? "Yes" : "No");
            // The boxes start with the line's stored values, so pressing Confirm without edits
            // resends them unchanged.
            editTextConfirmedQty.Text = Convert.ToString(line.ConfirmedQty);
            editTextRemarks.Text = line.CancellationRemarks;

            // The quantity, then the cancellation type if one is chosen, then the remarks, then
            // confirm all if ticked; the first refusal stops it.
            FindViewById<Button>(Resource.Id.btnConfirm).Click += (c, e) =>
            {
                var qty = editTextConfirmedQty.Text.Trim();
                var remarks = editTextRemarks.Text.Trim();
                // Position 0 is taken as no choice, and the rows in lookups start at the first
                // real entry, hence the minus one: position 3 reads row 2; with no choice, type
                // stays null and its call is skipped.
                var type = spinnerCancellationType.SelectedItemPosition > 0 ? Convert.ToString(((PickListTable)lookups[spinnerCancellationType][spinnerCancellationType.SelectedItemPosition - 1]).ID) : null;
                var confirmAll = checkBoxConfirmAll.Checked;
                // The final step returns the line's ID as text so the caller can tell which line
                // was confirmed.
                Action done = () =>
                {
                    SetResult(Result.Ok, new Intent().PutExtra("ItemID", Convert.ToString(line.ID)));
                    Finish();
                };
                // The confirm-all call sends the literal "true"; with the box unticked, the chain
                // goes straight to done.
                Action all = () => { if (confirmAll) SetValue(user => new PicklistConfirmationBAL().SelectConfirmCall(user.AuthenticationToken, managerKey, "true", parentKey, line.GUID), done); else done(); };
                Action remark = () => SetValue(user => new PicklistConfirmationBAL().SetCancellationRemarks(user.AuthenticationToken, managerKey, remarks, parentKey, line.GUID), all);
                // The chain is declared from its end backwards, so each step already exists when
                // the step before it needs it as its continuation: quantity, then type, then
                // remark, then all, then done.
                SetValue(user => new PicklistConfirmationBAL().SetValueforConfirmQTY(user.AuthenticationToken, managerKey, qty, parentKey, line.GUID),
                    () => { if (type != null) SetValue(user => new PicklistConfirmationBAL().SetCancellationTypeList(user.AuthenticationToken, managerKey, type, parentKey, line.GUID), remark); else remark(); });
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The cancellation types are read with the manager key from the intent and the user's
            // default company; each row's Name is the spinner label.
            Call(user => new PicklistConfirmationBAL().GetCancellationTypeList(user.AuthenticationToken, managerKey, user.DefaultCompanyID),
                list => Fill(spinnerCancellationType, "Select Cancellation Type", list.Data?.Table, r => r.Name));
        }

        /// <summary>
        /// Success counts only when ActionResult.ActionSuccessful is exactly true, so a reply
        /// without ActionResult is treated as a failure; next is handed to Outcome together with
        /// the server's message.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyPicklistConfirmation>> call, Action next)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, next));
        }
    }
}
