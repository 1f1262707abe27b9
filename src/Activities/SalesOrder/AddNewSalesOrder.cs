/*
 * Builds a new sales order on the server one field at a time. OnCreate asks for a new document and
 * stores its manager key, entity key and entity ID. It then loads the stock point, place of
 * supply, billing type and reference document lists, plus the full material list. Each header
 * pick, material pick, quantity, generic-material change, scheme tick and delete goes through
 * SetValue. SetValue hands the reply to ShowDocument, which refreshes entityKey, the lines and the
 * schemes, and only after that runs any follow-up, such as loading the next dependent pick list.
 * Save sends both keys and the ID.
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

namespace MelvoBex.Activities.SalesOrder
{
    /// <summary>
    /// New sales order: the header choices, each sent to the server as it is made, material lines
    /// with quantities, schemes, and Save.
    /// </summary>
    [Activity(Label = "New Sales Order")]
    public class AddNewSalesOrder : DocumentActivity, SOMaterialInterface, schemelistInterface
    {
        /// <summary>
        /// The working copy's key, the document's key and its ID, from the new-document reply.
        /// </summary>
        string managerKey, entityKey, entityID;
        Spinner spinnerStockpoint, spinnerDSR, spinnerCustomer, spinnerSRN, spinnerShipToParty, spinnerPOS, spinnerBillingType, spinnerRefDoc;
        ListView listMaterials, listLines, listSchemes;
        /// <summary>
        /// The clicked item id is used as an index into materials, so this list must match the rows
        /// listMaterials shows. GetMaterials replaces it with every result that has Data.
        /// </summary>
        List<StockpointTable> materials = new List<StockpointTable>();
        /// <summary>
        /// ShowDocument replaces lines on every accepted reply, so a tapped row index only holds
        /// against the list currently shown.
        /// </summary>
        List<PicklistMaterialList> lines = new List<PicklistMaterialList>();
        /// <summary>
        /// This is the line last tapped in listLines. The quantity, generic, description and rate
        /// controls send its GUID.
        /// </summary>
        PicklistMaterialList selectedLine;
        TextView txtCustomerDetails, txtSelectedLine, txtTotal;
        AutoCompleteTextView autoCompleteMaterial;
        EditText editTextQty, editTextGenericDescription, editTextRate;
        LinearLayout layoutGeneric;
        CheckBox checkConsiderGeneric;
        /// <summary>
        /// The customer's ID is kept here because the ship-to party list, loaded after a site
        /// reference is picked, needs it as a filter.
        /// </summary>
        long customerID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_sales_order);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            spinnerStockpoint = FindViewById<Spinner>(Resource.Id.spinnerStockpoint);
            spinnerDSR = FindViewById<Spinner>(Resource.Id.spinnerDSR);
            spinnerCustomer = FindViewById<Spinner>(Resource.Id.spinnerCustomer);
            spinnerSRN = FindViewById<Spinner>(Resource.Id.spinnerSRN);
            spinnerShipToParty = FindViewById<Spinner>(Resource.Id.spinnerShipToParty);
            spinnerPOS = FindViewById<Spinner>(Resource.Id.spinnerPOS);
            spinnerBillingType = FindViewById<Spinner>(Resource.Id.spinnerBillingType);
            spinnerRefDoc = FindViewById<Spinner>(Resource.Id.spinnerRefDoc);
            txtCustomerDetails = FindViewById<TextView>(Resource.Id.txtCustomerDetails);
            autoCompleteMaterial = FindViewById<AutoCompleteTextView>(Resource.Id.autoCompleteMaterial);
            listMaterials = FindViewById<ListView>(Resource.Id.listMaterials);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            txtSelectedLine = FindViewById<TextView>(Resource.Id.txtSelectedLine);
            editTextQty = FindViewById<EditText>(Resource.Id.editTextQty);
            layoutGeneric = FindViewById<LinearLayout>(Resource.Id.layoutGeneric);
            checkConsiderGeneric = FindViewById<CheckBox>(Resource.Id.checkConsiderGeneric);
            editTextGenericDescription = FindViewById<EditText>(Resource.Id.editTextGenericDescription);
            editTextRate = FindViewById<EditText>(Resource.Id.editTextRate);
            listSchemes = FindViewById<ListView>(Resource.Id.listSchemes);
            txtTotal = FindViewById<TextView>(Resource.Id.txtTotal);

            // The BAL chains the choices: the stock point leads to the DSR, the DSR to its
            // customers, the customer to its site references, and those to the ship-to parties.
            OnPick<StockpointTable>(spinnerStockpoint, row => SetValue(user => new SalesOrderBAL().SetStockPointValueforDSR(user.AuthenticationToken, managerKey, row.ID, entityKey),
                () => GetList(spinnerDSR, "Select DSR", user => new SalesOrderBAL().GetDSRList(user.AuthenticationToken, managerKey, user.DefaultCompanyID), r => r.Name)));
            // The DSR's ID is sent to the server and also filters the customer list. That list
            // loads only after the server accepts the DSR.
            OnPick<StockpointTable>(spinnerDSR, row => SetValue(user => new SalesOrderBAL().SetDSRValueforCustomer(user.AuthenticationToken, managerKey, row.ID, entityKey),
                () => GetList(spinnerCustomer, "Select Customer", user => new SalesOrderBAL().GetCustomerList(user.AuthenticationToken, managerKey, row.ID, user.DefaultCompanyID), r => r.Name)));
            // The customer is sent by its Code converted to a long, so Code must hold a number.
            // Its ID filters the site references and is stored in customerID.
            OnPick<StockpointTable>(spinnerCustomer, row => SetValue(user => new SalesOrderBAL().GetDetailbasedonCustomerSelection(user.AuthenticationToken, managerKey, Convert.ToInt64(row.Code), entityKey),
                () =>
                {
                    // customerID is set only after the server accepts the customer, because it is
                    // assigned inside the follow-up.
                    customerID = row.ID;
                    GetList(spinnerSRN, "Select Site Reference No", user => new SalesOrderBAL().GetSiteReferenceNumberList(user.AuthenticationToken, managerKey, user.DefaultCompanyID, row.ID, user.DefaultCompanyID), r => r.SRN);
                }));
            // The site reference is sent by its SRN. The ship-to list is then filtered by the
            // stored customerID and this row's STPID.
            OnPick<StockpointTable>(spinnerSRN, row => SetValue(user => new SalesOrderBAL().SetSiteReferenceNo(user.AuthenticationToken, managerKey, row.SRN, entityKey),
                () => GetList(spinnerShipToParty, "Select Ship To Party", user => new SalesOrderBAL().GetShiptoPartyNumberList(user.AuthenticationToken, managerKey, customerID, row.STPID, user.DefaultCompanyID), r => r.Name)));
            // Ship-to party, place of supply and billing type end the chain: their replies only
            // redraw the document. The first two are sent by Code and billing type by ID.
            OnPick<StockpointTable>(spinnerShipToParty, row => SetValue(user => new SalesOrderBAL().SetShipToParty(user.AuthenticationToken, managerKey, row.Code, entityKey)));
            OnPick<StockpointTable>(spinnerPOS, row => SetValue(user => new SalesOrderBAL().SetValueforPlaceOfSupply(user.AuthenticationToken, managerKey, row.Code, entityKey)));
            OnPick<StockpointTable>(spinnerBillingType, row => SetValue(user => new SalesOrderBAL().SetBillingType(user.AuthenticationToken, managerKey, row.ID, entityKey)));
            // A reference document is sent by its SupplierInvoiceNo.
            OnPick<ReferenceDocTable>(spinnerRefDoc, row => SetValue(user => new SalesOrderBAL().SetReferenceDOC(user.AuthenticationToken, managerKey, row.SupplierInvoiceNo, entityKey)));

            // Every edit that leaves text in the field starts a new search. Clearing the field
            // sends nothing and leaves the last results listed.
            autoCompleteMaterial.AfterTextChanged += (c, e) =>
            {
                if (e.Editable.Length() > 0)
                {
                    GetMaterials(user => new SalesOrderBAL().GetMaterialListBasedOnSearchKey(user.AuthenticationToken, managerKey, autoCompleteMaterial.Text.Trim(), user.DefaultCompanyID));
                }
            };
            listMaterials.ItemClick += (c, e) =>
            {
                // The item id indexes materials, so it must match the adapter's row order. The
                // material is added to the order by its Code.
                var material = materials[Convert.ToInt32(e.Id)];
                SetValue(user => new SalesOrderBAL().SetValueforMaterialItem(user.AuthenticationToken, managerKey, material.Code, entityKey, null));
            };
            listLines.ItemClick += (c, e) =>
            {
                // The same index rule applies here, against lines.
                selectedLine = lines[Convert.ToInt32(e.Id)];
                txtSelectedLine.Text = selectedLine.ItemCode;
                editTextQty.Text = selectedLine.Qty;
                // Only a line whose material has a generic code takes these.
                layoutGeneric.Visibility = selectedLine.IsGenericCode ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                // These fields are filled even when the generic section is hidden.
                checkConsiderGeneric.Checked = selectedLine.ConsiderGenericMaterial;
                editTextGenericDescription.Text = selectedLine.GenericMaterialDescription;
                editTextRate.Text = selectedLine.Rate;
            };
            FindViewById<Button>(Resource.Id.btnSetQty).Click += (c, e) =>
            {
                // With no line tapped there is no GUID to send, so the user is asked to pick a
                // material instead.
                if (selectedLine != null)
                {
                    // The quantity is sent as trimmed text and is not parsed here.
                    SetValue(user => new SalesOrderBAL().SetValueforQTY(user.AuthenticationToken, managerKey, editTextQty.Text.Trim(), entityKey, selectedLine.GUID));
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Material");
                }
            };
            // Click, not CheckedChange, so that showing a line's value sends nothing.
            checkConsiderGeneric.Click += (c, e) =>
            {
                // Android toggles the box before Click handlers run, so Checked already holds the
                // state the user now sees.
                SetValue(user => new SalesOrderBAL().SetPropertyIsGeneric(user.AuthenticationToken, managerKey, entityKey, selectedLine.GUID, checkConsiderGeneric.Checked));
            };
            FindViewById<Button>(Resource.Id.btnSetGenericDescription).Click += (c, e) =>
            {
                // The description is trimmed and sent with the selected line's GUID.
                SetValue(user => new SalesOrderBAL().SetGenricDes(user.AuthenticationToken, managerKey, entityKey, selectedLine.GUID, editTextGenericDescription.Text.Trim()));
            };
            FindViewById<Button>(Resource.Id.btnSetRate).Click += (c, e) =>
            {
                // The rate is sent as trimmed text for the selected line.
                SetValue(user => new SalesOrderBAL().ModifyDPLforGenericCode(user.AuthenticationToken, managerKey, editTextRate.Text.Trim(), entityKey, selectedLine.GUID));
            };
            FindViewById<Button>(Resource.Id.btnApplyScheme).Click += (c, e) =>
            {
                // Unlike line changes, confirming schemes also sends entityID.
                SetValue(user => new SalesOrderBAL().ConfirmSchemeChangeValues(user.AuthenticationToken, managerKey, entityKey, entityID));
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // Save sends entityID along with both keys. On success the server's message is
                // shown through ShowAndFinish.
                Call(user => new SalesOrderBAL().DataSaveInNewSalesOrder(user.AuthenticationToken, managerKey, entityKey, entityID),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // Every later call needs the new document's ManagerKey, so the lists load after it.
            Call(user => new SalesOrderBAL().GetInfoForNewSalesOrderList(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), newSaleOrder =>
                Outcome(newSaleOrder.IsRequestSuccessful && newSaleOrder.EntityDataMap?.Count > 0, newSaleOrder.LastErrorMessage, () =>
                {
                    managerKey = newSaleOrder.ManagerKey;
                    entityKey = newSaleOrder.EntityDataMap[0].EntityKey;
                    entityID = Convert.ToString(newSaleOrder.EntityDataMap[0].EntityID);
                    // Only the head of the chain loads here. The DSR, customer, site reference and
                    // ship-to lists each wait for the pick before them.
                    GetList(spinnerStockpoint, "Select Stock Point", u => new SalesOrderBAL().GetStockPointList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    GetList(spinnerPOS, "Select Place Of Supply", u => new SalesOrderBAL().GetPlaceofSupplyList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    GetList(spinnerBillingType, "Select Billing Type", u => new SalesOrderBAL().GetBillingTypeList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), r => r.Name);
                    Call(u => new SalesOrderBAL().GetReferencedocList(u.AuthenticationToken, managerKey, u.DefaultCompanyID),
                        docs => Fill(spinnerRefDoc, "Select Reference Document", docs.Data?.Table, r => r.SupplierInvoiceNo));
                    // The unfiltered material list stays on screen until a search replaces it.
                    GetMaterials(u => new SalesOrderBAL().GetMaterialList(u.AuthenticationToken, managerKey, u.DefaultCompanyID));
                }));
        }

        /// <summary>
        /// A reply without Data leaves materials and the shown list as they were, which keeps the
        /// two in step.
        /// </summary>
        void GetMaterials(Func<UserInfo, Task<StockPointListforNewSale>> call)
        {
            Call(call, list =>
            {
                if (list.Data != null)
                {
                    materials = list.Data.Table;
                    listMaterials.Adapter = new MaterialList_Adapter(materials);
                }
            });
        }

        /// <summary>
        /// Sends one change; on success the screen shows the document the reply carries and next runs.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, Action next = null)
        {
            // Success needs ActionSuccessful to be exactly true, so a missing ActionResult counts
            // as a refusal. On a refusal next never runs, which is how a rejected pick stops the
            // dependent list from loading.
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                ShowDocument(reply);
                next?.Invoke();
            }));
        }

        void ShowDocument(SetPropertyStockPointList reply)
        {
            // A reply with no map redraws nothing, and entityKey keeps its value.
            if (reply.EntityDataMap == null || reply.EntityDataMap.Count == 0) return;
            var map = reply.EntityDataMap[0];
            entityKey = map.EntityKey;
            var header = map.SaleOrderDocument?.FirstOrDefault();
            if (header != null)
            {
                // An empty ContactName, as before any customer is chosen, blanks the line.
                // Otherwise the name, GSTIN and credit limit are joined with " | ".
                txtCustomerDetails.Text = string.IsNullOrEmpty(header.ContactName) ? "" : header.ContactName + " | GSTIN " + header.CustomerGSTIN + " | Credit limit " + header.CustomerCreditLimit;
                txtTotal.Text = "Total " + header.TotalAmount;
            }
            // Taking lines from the reply keeps tapped indexes in step with the rows drawn just
            // below.
            lines = map.SaleOrderLine ?? new List<PicklistMaterialList>();
            // The activity is passed in so the line adapter can report deletes through
            // SOMaterialInterface.
            listLines.Adapter = new NewSales_Order_Materialitems_Adapter(lines, this);
            listSchemes.Adapter = new SalesOrder_Scheme_listAdapter(reply.EntityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
        }

        public void deleteListitem(string itemCode, string guid)
        {
            // The line is removed by its guid, and the reply redraws the lines that remain.
            SetValue(user => new SalesOrderBAL().DeleteItemfromMaterialItemList(user.AuthenticationToken, managerKey, guid, entityKey));
        }

        public void getIsFOCID(string schemeCode, bool isChecked)
        {
            // Scheme ticks come through schemelistInterface and are applied to the order by
            // entityKey. Only getIsSelect names a scheme, by its GUID.
            SetValue(user => new SalesOrderBAL().SetPropertyIsFOC(user.AuthenticationToken, managerKey, isChecked, entityKey));
        }

        public void getIsAppliedID(string schemeCode, bool isChecked)
        {
            SetValue(user => new SalesOrderBAL().SetPropertyIsApplied(user.AuthenticationToken, managerKey, isChecked, entityKey));
        }

        public void getIsSelect(string schemeCode, bool isChecked, string schemeGuid)
        {
            SetValue(user => new SalesOrderBAL().SetPropertyIsSelect(user.AuthenticationToken, managerKey, isChecked, entityKey, schemeGuid));
        }
    }
}
