/*
 * Shows one pending purchase-return line that arrives as JSON and lets the user set approval, an
 * approved quantity and remarks. Save sends those three to the approval form the list screen
 * opened, identified by the manager and parent keys from the intent, and then applies the form.
 * Each call starts only from the previous call's Outcome callback. Only the final apply call sets
 * the Ok result and closes the screen.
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

namespace MelvoBex.Activities.Purchase_Return_Approvel
{
    /// <summary>
    /// One pending purchase-return line of the approval form: Approve, the approved quantity and
    /// remarks are sent to the form the list screen opened, then Save applies the form.
    /// </summary>
    [Activity(Label = "Purchase Return Approval")]
    public class purchaseReturnApprovelDetail : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.purchase_return_approval_detail);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            // The extra must hold a CustomEntity29 serialized as JSON; Newtonsoft rejects a null
            // string, so opening this screen without the extra fails here.
            var line = JsonConvert.DeserializeObject<CustomEntity29>(Intent.GetStringExtra("GetMaterialListbyID"));
            var managerKey = Intent.GetStringExtra("ManagerKeyforMaterialList");
            var parentKey = Intent.GetStringExtra("ParentGUidforMaterialList");
            FindViewById<TextView>(Resource.Id.txtDocName).Text = line.DocName + " | " + line.DocDate?.Split('T')[0] + " | " + line.SupplierInvoiceNo;
            FindViewById<TextView>(Resource.Id.txtMaterial).Text = line.Material + " | " + line.MaterialDescription + " | " + line.UOM;
            FindViewById<TextView>(Resource.Id.txtReturnedQty).Text = "Returned " + line.ReturnedQty + " at " + line.ReturnRate + " | Rejected " + line.RejectedQty;
            var checkBoxApprove = FindViewById<CheckBox>(Resource.Id.checkBoxApprove);
            var editTextApprovedQty = FindViewById<EditText>(Resource.Id.editTextApprovedQty);
            var editTextRemarks = FindViewById<EditText>(Resource.Id.editTextRemarks);
            // The controls start with the line's stored approval and quantity, while the remarks
            // box starts empty.
            checkBoxApprove.Checked = line.Approve;
            editTextApprovedQty.Text = Convert.ToString(line.ApprovedQty);

            // Approve, then the quantity, then the remarks, then Save; the first refusal stops it.
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // The server receives approval as the text "True" or "False".
                var approve = checkBoxApprove.Checked ? "True" : "False";
                var qty = editTextApprovedQty.Text.Trim();
                var remarks = editTextRemarks.Text.Trim();
                // The steps that succeed before a refused one have already changed the form, but
                // no result is set until the apply step succeeds.
                SetValue(user => new PurchaseReturnApprovalBAL().ApprovedforSetProperty(user.AuthenticationToken, managerKey, approve, parentKey, line.GUID),
                    () => SetValue(user => new PurchaseReturnApprovalBAL().SetApprovedQty(user.AuthenticationToken, managerKey, qty, parentKey, line.GUID),
                        () => SetValue(user => new PurchaseReturnApprovalBAL().SetDamageRemarks(user.AuthenticationToken, managerKey, remarks, parentKey, line.GUID),
                            () => SetValue(user => new PurchaseReturnApprovalBAL().SetSaveCall(user.AuthenticationToken, managerKey, parentKey), null, true))));
            };
            // Finish without SetResult leaves Android's default canceled result for the list
            // screen.
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };
        }

        /// <summary>
        /// Success counts only when ActionResult.ActionSuccessful is exactly true; saved marks the
        /// final apply call.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyPicklistConfirmation>> call, Action next, bool saved = false)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                // In the apply call next is null, so only the saved branch runs.
                next?.Invoke();
                if (saved)
                {
                    // An empty Intent with Ok tells the list screen that the form was applied.
                    SetResult(Result.Ok, new Intent());
                    ShowAndFinish(reply.ActionResult.ActionMessage);
                }
            }));
        }
    }
}
