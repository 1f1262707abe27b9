/*
 * Builds a pick list on the server. The first reply supplies managerKey and entityKey, and only
 * then are the sales order and picked-by spinners filled. Picking either one sends the choice
 * through SetValue, whose reply replaces entityKey and the lines. Tapping a line opens
 * PickListItemDetails with request code 1, and its result updates that line's Qty in the local
 * list and redraws it. Save sends the current keys.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using Newtonsoft.Json;

namespace MelvoBex.Activities.PickList
{
    /// <summary>
    /// New pick list from an approved sales order: its pending lines come in, a line opens
    /// PickListItemDetails for its picked quantity, then Save.
    /// </summary>
    [Activity(Label = "New Pick List")]
    public class AddNewPickListItem : DocumentActivity
    {
        string managerKey, entityKey;
        ListView listLines;
        /// <summary>
        /// Each SetValue reply replaces this list, and OnActivityResult edits it in place. Item
        /// taps index into it.
        /// </summary>
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_pick_list);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var spinnerSalesOrder = FindViewById<Spinner>(Resource.Id.spinnerSalesOrder);
            var spinnerPickedBy = FindViewById<Spinner>(Resource.Id.spinnerPickedBy);
            listLines = FindViewById<ListView>(Resource.Id.listLines);

            // The sales order spinner shows each row's Name but sends its DocName. The picked-by
            // pick below sends the row's ID as it is.
            OnPick<PickListTable>(spinnerSalesOrder, row => SetValue(user => new PickListBAL().SetSaleOrderValueforPickedby(user.AuthenticationToken, managerKey, row.DocName, entityKey)));
            OnPick<PickListTable>(spinnerPickedBy, row => SetValue(user => new PickListBAL().SetPickedbyValueData(user.AuthenticationToken, managerKey, row.ID, entityKey)));
            // The details screen gets the line and this pick list's keys, as the other detail
            // screens do, and hands back the line's GUID and its new quantity.
            listLines.ItemClick += (c, e) =>
            {
                var intent = new Intent(this, typeof(PickListItemDetails));
                // The whole line is passed as JSON text in the extra, chosen by e.Id as its index
                // in lines.
                intent.PutExtra("GetMaterialListbyID", JsonConvert.SerializeObject(lines[Convert.ToInt32(e.Id)]));
                intent.PutExtra("ManagerKeyforMaterialList", managerKey);
                intent.PutExtra("ParentGUidforMaterialList", entityKey);
                // Request code 1 is the one OnActivityResult checks.
                StartActivityForResult(intent, 1);
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                Call(user => new PickListBAL().DataSaveInNewPickList(user.AuthenticationToken, managerKey, entityKey),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            Call(user => new PickListBAL().GetInfoForNewPickList(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), pickList =>
                Outcome(pickList.IsRequestSuccessful && pickList.EntityDataMap?.Count > 0, pickList.LastErrorMessage, () =>
                {
                    managerKey = pickList.ManagerKey;
                    entityKey = pickList.EntityDataMap[0].EntityKey;
                    // Both lists send managerKey, so they are requested only after it is set; they
                    // load independently.
                    Call(u => new PickListBAL().GetSalesOrderListinPickList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerSalesOrder, "Select Sales Order", list.Data?.Table, r => r.Name));
                    Call(u => new PickListBAL().GetPickedbyListinPickList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerPickedBy, "Select Picked By", list.Data?.Table, r => r.Name));
                }));
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // data is null when the details screen closes without setting a result, so nothing
            // changes in that case.
            if (requestCode == 1 && data != null)
            {
                // The line is found by a GUID equal to the returned ItemID, and only its Qty
                // string changes locally. The adapter is rebuilt so the list shows the new
                // quantity.
                lines.First(l => l.GUID == data.GetStringExtra("ItemID")).Qty = data.GetStringExtra("Qty");
                listLines.Adapter = new NewPickList_Material_itemList_Adapter(lines);
            }
        }

        /// <summary>
        /// Takes no next, since only spinner picks call it. A reply without EntityDataMap entries
        /// leaves the keys and lines as they were.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyPicklistList>> call)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                var map = reply.EntityDataMap?.FirstOrDefault();
                if (map != null)
                {
                    entityKey = map.EntityKey;
                    lines = map.SaleAllocationReqLine ?? new List<PicklistMaterialList>();
                    listLines.Adapter = new NewPickList_Material_itemList_Adapter(lines);
                }
            }));
        }
    }
}
