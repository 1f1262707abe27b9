/*
 * Shows a stored sales order and lets the user approve, reject or cancel it. OnCreate loads the
 * order named by the SOListID intent extra and keeps its manager key. ShowDocument then draws the
 * order and takes its entity key and ID, and the cancellation types load after that. Scheme ticks
 * and the cancellation steps go through SetValue, which redraws from each reply. Approve, Reject
 * and the final cancel save go through Act, which ends with the server's message. The actions send
 * the entity ID along with both keys.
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

namespace MelvoBex.Activities.Sales_Order
{
    /// <summary>
    /// A stored sales order: its header, lines and schemes, and Approve, Reject or Cancel with a
    /// cancellation type and remarks.
    /// </summary>
    [Activity(Label = "Sales Order")]
    public class ViewNewSalesOrder : DocumentActivity, schemelistInterface
    {
        /// <summary>
        /// These are null until the order loads. ShowDocument resets entityKey and entityID from
        /// every reply that has a map.
        /// </summary>
        string managerKey, entityKey, entityID;
        TextView txtDocName, txtStatus, txtCustomer, txtTotal;
        ListView listLines, listSchemes;
        Spinner spinnerCancellationType;
        EditText editTextRemarks;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_sales_order);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            txtDocName = FindViewById<TextView>(Resource.Id.txtDocName);
            txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);
            txtCustomer = FindViewById<TextView>(Resource.Id.txtCustomer);
            txtTotal = FindViewById<TextView>(Resource.Id.txtTotal);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            listSchemes = FindViewById<ListView>(Resource.Id.listSchemes);
            spinnerCancellationType = FindViewById<Spinner>(Resource.Id.spinnerCancellationType);
            editTextRemarks = FindViewById<EditText>(Resource.Id.editTextRemarks);
            // The status comes from the opening intent's extras, not from the loaded order. If
            // both extras are missing, only " / " is shown.
            txtStatus.Text = Intent.GetStringExtra("docStatus") + " / " + Intent.GetStringExtra("statusName");

            FindViewById<Button>(Resource.Id.btnApprove).Click += (c, e) =>
            {
                // Approve and Reject each take one request and, on success, end the screen through
                // Act.
                Act(user => new SalesOrderBAL().SetPropertyApprove(user.AuthenticationToken, managerKey, entityKey, entityID));
            };
            FindViewById<Button>(Resource.Id.btnReject).Click += (c, e) =>
            {
                Act(user => new SalesOrderBAL().SetPropertyReject(user.AuthenticationToken, managerKey, entityKey, entityID));
            };
            // Cancelling sends the type, then the remarks, then saves; the first refusal stops it.
            FindViewById<Button>(Resource.Id.btnCancelOrder).Click += (c, e) =>
            {
                if (spinnerCancellationType.SelectedItemPosition > 0)
                {
                    // Position 0 is the prompt, so position 2 reads entry 1 of the cancellation
                    // type rows. The row's ID is sent as a string.
                    var cancellationType = Convert.ToString(((StockpointTable)lookups[spinnerCancellationType][spinnerCancellationType.SelectedItemPosition - 1]).ID);
                    // The remarks are read at click time, may be empty, and are sent in the second
                    // step.
                    var remarks = editTextRemarks.Text.Trim();
                    SetValue(user => new SalesOrderBAL().SetCancellationType(user.AuthenticationToken, managerKey, entityKey, entityID, cancellationType),
                        () => SetValue(user => new SalesOrderBAL().SetCancellationRemarks(user.AuthenticationToken, managerKey, entityKey, entityID, remarks),
                            () => Act(user => new SalesOrderBAL().DataSaveInNewSalesOrder(user.AuthenticationToken, managerKey, entityKey, entityID))));
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Cancellation Type");
                }
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // At least one EntityDataMap entry is required. The order's ManagerKey then replaces
            // user.ProfileManagerKey for every later call.
            Call(user => new SalesOrderBAL().GetInformationBySalesOrderID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Intent.GetStringExtra("SOListID")), saleOrder =>
                Outcome(saleOrder.IsRequestSuccessful && saleOrder.EntityDataMap?.Count > 0, saleOrder.LastErrorMessage, () =>
                {
                    managerKey = saleOrder.ManagerKey;
                    ShowDocument(saleOrder.EntityDataMap, saleOrder.EntityDataSet);
                    // The cancellation types load only once managerKey is set, because the request
                    // sends it.
                    Call(user => new SalesOrderBAL().GetCancellationTypeList(user.AuthenticationToken, managerKey, user.DefaultCompanyID),
                        list => Fill(spinnerCancellationType, "Select Cancellation Type", list.Data?.Table, r => r.Name));
                }));
        }

        void ShowDocument(List<EntityDataMap> entityDataMap, List<NewSalesEntityDataSet> entityDataSet)
        {
            // With no map nothing is redrawn, and the keys keep their values.
            if (entityDataMap == null || entityDataMap.Count == 0) return;
            var map = entityDataMap[0];
            entityKey = map.EntityKey;
            entityID = Convert.ToString(map.EntityID);
            var header = map.SaleOrderDocument?.FirstOrDefault();
            if (header != null)
            {
                // As with the invoice view, only the part of DocDate before 'T' is shown.
                txtDocName.Text = header.DocName + " | " + header.DocDate?.Split('T')[0];
                txtCustomer.Text = header.ContactName + " | " + header.BillingTypeName;
                txtTotal.Text = "Total " + header.TotalAmount;
            }
            // Lines use the display adapter, and a missing list of lines or schemes shows as
            // empty.
            listLines.Adapter = new sales_order_ViewEdit_Adapter(map.SaleOrderLine ?? new List<PicklistMaterialList>());
            listSchemes.Adapter = new SalesOrder_Scheme_listAdapter(entityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
        }

        void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, Action next = null)
        {
            // Success needs ActionSuccessful to be exactly true. On a refusal next does not run,
            // so the later cancellation steps are never sent.
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                ShowDocument(reply.EntityDataMap, reply.EntityDataSet);
                next?.Invoke();
            }));
        }

        /// <summary>
        /// An action that ends with the server's message; OK returns to the list.
        /// </summary>
        void Act(Func<UserInfo, Task<SetPropertyStockPointList>> call)
        {
            // Unlike SetValue, the reply is not drawn. Success goes straight to ShowAndFinish with
            // the server's message.
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
        }

        public void getIsFOCID(string schemeCode, bool isChecked)
        {
            // On this screen scheme ticks do send changes, and each accepted reply redraws the
            // order.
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
