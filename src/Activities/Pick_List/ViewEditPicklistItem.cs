/*
 * Loads a stored pick list by the numeric ID in the intent and shows its header and lines. The
 * user can pick a line, send a new picked quantity for it, and save the list. The load reply
 * supplies the manager key, and Show supplies the entity key; every later call needs both, so
 * nothing can be sent meaningfully before the load completes. Each quantity change returns a fresh
 * copy of the list, and Show puts that copy back on screen.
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

namespace MelvoBex.Activities.Pick_List
{
    /// <summary>
    /// A stored pick list: its header and lines; a line's picked quantity can be changed, then Save.
    /// </summary>
    [Activity(Label = "Pick List")]
    public class ViewEditPicklistItem : DocumentActivity
    {
        /// <summary>
        /// Both keys are null until the load reply arrives; Show replaces entityKey with the key of
        /// each refreshed copy.
        /// </summary>
        string managerKey, entityKey;
        ListView listLines;
        /// <summary>
        /// Show replaces the list and the adapter together, so a click index is read against the
        /// list currently on screen.
        /// </summary>
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        PicklistMaterialList selectedLine;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_edit_pick_list);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            var txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            var editTextQty = FindViewById<EditText>(Resource.Id.editTextQty);

            listLines.ItemClick += (c, e) =>
            {
                // The adapter's item ID is used as the index into lines, so this holds only while
                // that ID equals the row's position.
                selectedLine = lines[Convert.ToInt32(e.Id)];
                txtSelectedLine.Text = selectedLine.ItemCode;
                editTextQty.Text = selectedLine.Qty;
            };
            FindViewById<Button>(Resource.Id.btnSetQty).Click += (c, e) =>
            {
                if (selectedLine != null)
                {
                    // The GUID is copied before the call, so the quantity goes to this line even
                    // if another line is selected before the call runs.
                    var line = selectedLine.GUID;
                    SetValue(user => new PickListBAL().SetValueforPickedQTY(user.AuthenticationToken, managerKey, editTextQty.Text.Trim(), entityKey, line));
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                }
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // Save uses the entity key of the latest refreshed copy; the server's message is
                // shown before the screen closes.
                Call(user => new PickListBAL().DataSaveInNewPickList(user.AuthenticationToken, managerKey, entityKey),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // Convert.ToInt64 turns a missing extra into 0 and throws FormatException on text that
            // is not a number.
            Call(user => new PickListBAL().GetInformationByListItemID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Convert.ToInt64(Intent.GetStringExtra("PicklistID"))), pickList =>
                Outcome(pickList.IsRequestSuccessful && pickList.EntityDataMap?.Count > 0, pickList.LastErrorMessage, () =>
                {
                    managerKey = pickList.ManagerKey;
                    // Only the first header document is shown; if there is none, the header texts
                    // stay as the layout defines them.
                    var header = pickList.EntityDataMap[0].SaleAllocationReqDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0] + " | " + header.StatusName;
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.BranchName + " | " + header.RequestingContactName;
                    }
                    Show(pickList.EntityDataMap[0]);
                }));
        }

        void Show(PickListEntityDataMap map)
        {
            entityKey = map.EntityKey;
            // A missing line list becomes an empty one, so the adapter and the click lookup never
            // receive null.
            lines = map.SaleAllocationReqLine ?? new List<PicklistMaterialList>();
            listLines.Adapter = new ViewEdit_picklist_material_listitems(lines);
        }

        void SetValue(Func<UserInfo, Task<SetPropertyPicklistList>> call)
        {
            // A successful reply without data leaves the old list on screen.
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                if (reply.EntityDataMap?.Count > 0) Show(reply.EntityDataMap[0]);
            }));
        }
    }
}
