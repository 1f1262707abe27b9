/*
 * Edits the picked quantity of one pick-list line, which arrives as JSON in the intent, and saves
 * it through DocumentActivity's shared Call and Outcome steps. Save posts the trimmed quantity
 * together with the manager and parent keys from the intent. Only an accepted reply sets an Ok
 * result carrying the line's GUID and quantity, then closes the screen. A refused reply keeps the
 * screen open and shows the server's message. Back closes the screen without setting a result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using Newtonsoft.Json;

namespace MelvoBex.Activities.PickList
{
    /// <summary>
    /// One line of a pick list being made: its picked quantity is sent to the pick list whose keys
    /// came with it, and the line's GUID and quantity are handed back. Opened without a line it has
    /// nothing to edit and goes back.
    /// </summary>
    [Activity(Label = "Pick List Item")]
    public class PickListItemDetails : DocumentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var lineData = Intent.GetStringExtra("GetMaterialListbyID");
            // This check comes before SetContentView, so a missing line closes the screen before
            // progressBar exists, and Call needs progressBar.
            if (lineData == null)
            {
                Utility.ShowToasts("No item", this);
                Finish();
                return;
            }
            SetContentView(Resource.Layout.pick_list_item_details);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var line = JsonConvert.DeserializeObject<PicklistMaterialList>(lineData);
            var managerKey = Intent.GetStringExtra("ManagerKeyforMaterialList");
            var parentKey = Intent.GetStringExtra("ParentGUidforMaterialList");
            FindViewById<TextView>(Resource.Id.txtMaterial).Text = line.ItemCode + " | " + line.ItemName + " | " + line.BaseItemCode + " | " + line.UomName;
            FindViewById<TextView>(Resource.Id.txtPendingQty).Text = "Pending " + line.PendingQty;
            var editTextPickedQty = FindViewById<EditText>(Resource.Id.editTextPickedQty);
            editTextPickedQty.Text = line.Qty;

            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // The typed text is sent trimmed but is not checked as a number, so the server's
                // reply decides whether it is accepted.
                var qty = editTextPickedQty.Text.Trim();
                Call(user => new PickListBAL().SetValueforPickedQTY(user.AuthenticationToken, managerKey, qty, parentKey, line.GUID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
                    {
                        // This is only reached when ActionSuccessful is true; a missing
                        // ActionResult counts as a refusal.
                        SetResult(Result.Ok, new Intent().PutExtra("ItemID", line.GUID).PutExtra("Qty", qty));
                        Finish();
                    }));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };
        }
    }
}
