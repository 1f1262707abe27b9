/*
 * Builds a new purchase order on the server step by step. The first reply supplies the manager
 * key, entity key and entity ID. Only after that are the header choice lists and the unfiltered
 * material list loaded. Each header choice, added material, quantity change or deletion is sent at
 * once through SetValue. Every success reply carries the order again, and SetValue takes the
 * entity key, total and lines from it. Choosing a site reference number reloads the ship-to
 * parties for that number. Save sends the keys from the last reply together with the entity ID
 * from the first.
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

namespace MelvoBex.Activities.Purchase_Order
{
    /// <summary>
    /// New purchase order: the header choices, each sent to the server as it is made, material
    /// lines with quantities, and Save.
    /// </summary>
    [Activity(Label = "New Purchase Order")]
    public class NewPurchase_order : DocumentActivity, POMaterialInterface
    {
        /// <summary>
        /// All three are null until the first reply arrives; entityKey is replaced again by every
        /// SetValue reply.
        /// </summary>
        string managerKey, entityKey, entityID;
        Spinner spinnerStockpoint, spinnerPOS, spinnerBillingType, spinnerSRN, spinnerShipToParty, spinnerOperator;
        ListView listMaterials, listLines;
        /// <summary>
        /// Search results fill materials, while lines holds the order's own lines; the two lists
        /// are indexed separately by their own list views.
        /// </summary>
        List<StockpointTable> materials = new List<StockpointTable>();
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        PicklistMaterialList selectedLine;
        TextView txtSelectedLine, txtTotal;
        AutoCompleteTextView autoCompleteMaterial;
        EditText editTextQty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.new_purchase_order);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            spinnerStockpoint = FindViewById<Spinner>(Resource.Id.spinnerStockpoint);
            spinnerPOS = FindViewById<Spinner>(Resource.Id.spinnerPOS);
            spinnerBillingType = FindViewById<Spinner>(Resource.Id.spinnerBillingType);
            spinnerSRN = FindViewById<Spinner>(Resource.Id.spinnerSRN);
            spinnerShipToParty = FindViewById<Spinner>(Resource.Id.spinnerShipToParty);
            spinnerOperator = FindViewById<Spinner>(Resource.Id.spinnerOperator);
            autoCompleteMaterial = FindViewById<AutoCompleteTextView>(Resource.Id.autoCompleteMaterial);
            listMaterials = FindViewById<ListView>(Resource.Id.listMaterials);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            editTextQty = FindViewById<EditText>(Resource.Id.editTextQty);
            txtTotal = FindViewById<TextView>(Resource.Id.txtTotal);

            // OnPick hands over the chosen row; stock point, place of supply and billing type send
            // the row's ID as it is.
            OnPick<StockpointTable>(spinnerStockpoint, row => SetValue(user => new PurchaseOrderBAL().SetStockPointValue(user.AuthenticationToken, managerKey, row.ID, entityKey)));
            OnPick<StockpointTable>(spinnerPOS, row => SetValue(user => new PurchaseOrderBAL().SetPlaceOfSupply(user.AuthenticationToken, managerKey, row.ID, entityKey)));
            OnPick<StockpointTable>(spinnerBillingType, row => SetValue(user => new PurchaseOrderBAL().SetBillingType(user.AuthenticationToken, managerKey, row.ID, entityKey)));
            // The ship-to parties are those of the chosen site reference.
            OnPick<StockpointTable>(spinnerSRN, row => SetValue(user => new PurchaseOrderBAL().SetSiteReferenceNo(user.AuthenticationToken, managerKey, row.SRN, entityKey),
                () => GetList(spinnerShipToParty, "Select Ship To Party", user => new PurchaseOrderBAL().GetShiptoPartyNumberList(user.AuthenticationToken, managerKey, row.SRN, user.DefaultCompanyID))));
            // A ship-to party is sent by its Code rather than its ID.
            OnPick<StockpointTable>(spinnerShipToParty, row => SetValue(user => new PurchaseOrderBAL().SetShipToParty(user.AuthenticationToken, managerKey, row.Code, entityKey)));
            // The operator's ID is sent as text.
            OnPick<StockpointTable>(spinnerOperator, row => SetValue(user => new PurchaseOrderBAL().SetOperartorList(user.AuthenticationToken, managerKey, Convert.ToString(row.ID), entityKey)));

            autoCompleteMaterial.AfterTextChanged += (c, e) =>
            {
                // Every non-empty change starts a new search; emptying the box sends nothing and
                // leaves the previous results shown.
                if (e.Editable.Length() > 0)
                {
                    GetMaterials(user => new PurchaseOrderBAL().GetMaterialListBasedOnSearchKey(user.AuthenticationToken, managerKey, autoCompleteMaterial.Text.Trim(), user.DefaultCompanyID));
                }
            };
            listMaterials.ItemClick += (c, e) =>
            {
                // Tapping a search result adds that material to the order; the reply's lines then
                // appear in listLines.
                var material = materials[Convert.ToInt32(e.Id)];
                SetValue(user => new PurchaseOrderBAL().SetValueforMaterialItem(user.AuthenticationToken, managerKey, Convert.ToString(material.ID), entityKey, ""));
            };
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
                    // The quantity goes to the selected line by its GUID; the reply refreshes
                    // lines and the total.
                    SetValue(user => new PurchaseOrderBAL().SetValueforQTY(user.AuthenticationToken, managerKey, editTextQty.Text.Trim(), entityKey, selectedLine.GUID));
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                }
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // The entity ID comes from the first reply, while entityKey comes from the latest
                // change.
                Call(user => new PurchaseOrderBAL().DataSaveInNewPurchaseOrder(user.AuthenticationToken, managerKey, entityKey, entityID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The profile manager key opens the new order; every later call uses the manager key
            // this reply returns.
            Call(user => new PurchaseOrderBAL().GetInfoForNewPurchaseOrder(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), newOrder =>
                Outcome(newOrder.IsRequestSuccessful && newOrder.EntityDataMap?.Count > 0, newOrder.LastErrorMessage, () =>
                {
                    // The keys are stored before the list loads start because those lambdas read
                    // the fields when they run.
                    managerKey = newOrder.ManagerKey;
                    entityKey = newOrder.EntityDataMap[0].EntityKey;
                    entityID = Convert.ToString(newOrder.EntityDataMap[0].EntityID);
                    GetList(spinnerStockpoint, "Select Stock Point", u => new PurchaseOrderBAL().GetStockPointList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    GetList(spinnerPOS, "Select Place Of Supply", u => new PurchaseOrderBAL().GetPlaceofSupplyList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    GetList(spinnerBillingType, "Select Billing Type", u => new PurchaseOrderBAL().GetBillingTypeList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    // The site reference list is filled directly through Fill with SRN as the
                    // label, unlike the lists loaded through GetList.
                    Call(u => new PurchaseOrderBAL().GetSiteReferenceNumberList(u.AuthenticationToken, managerKey, u.DefaultCompanyID),
                        list => Fill(spinnerSRN, "Select Site Reference No", list.Data?.Table, r => r.SRN));
                    GetList(spinnerOperator, "Select Operator", u => new PurchaseOrderBAL().GetOperartorList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                    // The first material list is unfiltered; typing in the search box replaces it.
                    GetMaterials(u => new PurchaseOrderBAL().GetMaterialList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                }));
        }

        /// <summary>
        /// Both the initial load and each search end here, and the reply replaces the materials
        /// shown.
        /// </summary>
        void GetMaterials(Func<UserInfo, Task<StockPointListforNewSale>> call)
        {
            Call(call, list =>
            {
                // A reply without data keeps the previous material list.
                if (list.Data != null)
                {
                    materials = list.Data.Table;
                    listMaterials.Adapter = new MaterialList_Adapter(materials);
                }
            });
        }

        /// <summary>
        /// Sends one change; on success the screen shows the lines and total the reply carries.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, Action next = null)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                // Only the first entity map of the reply is used.
                var map = reply.EntityDataMap?.FirstOrDefault();
                if (map != null)
                {
                    entityKey = map.EntityKey;
                    // A reply without a document gives the text "Total " with nothing after it.
                    txtTotal.Text = "Total " + map.PurchaseOrderDocument?.FirstOrDefault()?.TotalAmount;
                    lines = map.PurchaseOrderLine ?? new List<PicklistMaterialList>();
                    // The activity passes itself as the POMaterialInterface, which lets the
                    // adapter's delete action reach deleteListitem.
                    listLines.Adapter = new NewPurchase_order_materialItem_Adapter(lines, this);
                }
                // next runs after the refresh, so a follow-up such as the ship-to reload sees the
                // updated entity key.
                next?.Invoke();
            }));
        }

        /// <summary>
        /// Called from the line adapter; only the GUID identifies the line to remove, itemCode is
        /// not used, and the reply refreshes the lines and total.
        /// </summary>
        public void deleteListitem(string itemCode, string guid)
        {
            SetValue(user => new PurchaseOrderBAL().DeleteItemfromMaterialItemList(user.AuthenticationToken, managerKey, guid, entityKey));
        }
    }
}
