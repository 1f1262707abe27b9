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
    public class ViewNewSalesOrder : Activity, schemelistInterface
    {
        string managerKey, entityKey, entityID;
        TextView txtDocName, txtStatus, txtCustomer, txtTotal;
        ListView listLines, listSchemes;
        Spinner spinnerCancellationType;
        List<StockpointTable> cancellationTypes = new List<StockpointTable>();
        EditText editTextRemarks;
        LoadingView progressBar;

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
            txtStatus.Text = Intent.GetStringExtra("docStatus") + " / " + Intent.GetStringExtra("statusName");

            FindViewById<Button>(Resource.Id.btnApprove).Click += (c, e) =>
            {
                SetValue(user => new SalesOrderBAL().SetPropertyApprove(user.AuthenticationToken, managerKey, entityKey, entityID), true);
            };
            FindViewById<Button>(Resource.Id.btnReject).Click += (c, e) =>
            {
                SetValue(user => new SalesOrderBAL().SetPropertyReject(user.AuthenticationToken, managerKey, entityKey, entityID), true);
            };
            FindViewById<Button>(Resource.Id.btnCancelOrder).Click += (c, e) =>
            {
                if (spinnerCancellationType.SelectedItemPosition > 0)
                {
                    CancelOrder(Convert.ToString(cancellationTypes[spinnerCancellationType.SelectedItemPosition - 1].ID), editTextRemarks.Text.Trim());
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

            GetInformationBySalesOrderID(Intent.GetStringExtra("SOListID"));
        }

        public async void GetInformationBySalesOrderID(string soID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        progressBar.Show();
                        var saleOrder = await new SalesOrderBAL().GetInformationBySalesOrderID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, soID);
                        progressBar.Hide();
                        if (saleOrder.IsRequestSuccessful && saleOrder.EntityDataMap != null && saleOrder.EntityDataMap.Count > 0)
                        {
                            managerKey = saleOrder.ManagerKey;
                            ShowDocument(saleOrder.EntityDataMap, saleOrder.EntityDataSet);
                            var cancellation = await new SalesOrderBAL().GetCancellationTypeList(user.AuthenticationToken, managerKey, user.DefaultCompanyID);
                            if (cancellation.Data != null)
                            {
                                cancellationTypes = cancellation.Data.Table;
                                var items = new List<string> { "Select Cancellation Type" };
                                items.AddRange(cancellationTypes.Select(r => r.Name));
                                var dataAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
                                dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                                spinnerCancellationType.Adapter = dataAdapter;
                            }
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, saleOrder.LastErrorMessage);
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        void ShowDocument(List<EntityDataMap> entityDataMap, List<NewSalesEntityDataSet> entityDataSet)
        {
            if (entityDataMap == null || entityDataMap.Count == 0) return;
            var map = entityDataMap[0];
            entityKey = map.EntityKey;
            entityID = Convert.ToString(map.EntityID);
            var header = map.SaleOrderDocument?.FirstOrDefault();
            if (header != null)
            {
                txtDocName.Text = header.DocName + " | " + header.DocDate?.Split('T')[0];
                txtCustomer.Text = header.ContactName + " | " + header.BillingTypeName;
                txtTotal.Text = "Total " + header.TotalAmount;
            }
            listLines.Adapter = new sales_order_ViewEdit_Adapter(map.SaleOrderLine ?? new List<PicklistMaterialList>());
            listSchemes.Adapter = new SalesOrder_Scheme_listAdapter(entityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
        }

        /// <summary>
        /// Sends the cancellation type, then the remarks, then saves; the first refusal stops it.
        /// </summary>
        public async void CancelOrder(string cancellationType, string remarks)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        progressBar.Show();
                        var setResult = await new SalesOrderBAL().SetCancellationType(user.AuthenticationToken, managerKey, entityKey, entityID, cancellationType);
                        if (setResult.ActionResult != null && setResult.ActionResult.ActionSuccessful)
                        {
                            setResult = await new SalesOrderBAL().SetCancellationRemarks(user.AuthenticationToken, managerKey, entityKey, entityID, remarks);
                        }
                        progressBar.Hide();
                        if (setResult.ActionResult != null && setResult.ActionResult.ActionSuccessful)
                        {
                            SetValue(u => new SalesOrderBAL().DataSaveInNewSalesOrder(u.AuthenticationToken, managerKey, entityKey, entityID), true);
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, setResult.ActionResult?.ActionMessage ?? "something went wrong");
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Sends one action; the server's message is shown, and after a finishing action OK
        /// returns to the list.
        /// </summary>
        public async void SetValue(Func<UserInfo, Task<SetPropertyStockPointList>> call, bool finish = false)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        progressBar.Show();
                        var setResult = await call(user);
                        progressBar.Hide();
                        if (setResult.ActionResult != null && setResult.ActionResult.ActionSuccessful)
                        {
                            ShowDocument(setResult.EntityDataMap, setResult.EntityDataSet);
                            if (finish)
                            {
                                var alert = new AlertDialog.Builder(this).Create();
                                alert.SetTitle("Alert");
                                alert.SetMessage(setResult.ActionResult.ActionMessage);
                                alert.SetButton("OK", (s, ev) => Finish());
                                alert.Show();
                            }
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, setResult.ActionResult?.ActionMessage ?? "something went wrong");
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        public void getIsFOCID(string schemeCode, bool isChecked)
        {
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
