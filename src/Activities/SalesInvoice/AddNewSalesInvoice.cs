/*
 * Builds a new sales invoice on the server and mirrors it on screen. OnCreate first asks for a new
 * invoice and keeps its manager key and entity key. Only then does it load the dispatch and
 * sales-account pick lists, because both requests carry that manager key. Picking a dispatch or
 * pressing Apply Scheme goes through SetValue, which redraws totals, lines and schemes and takes
 * the entity key from the reply. Picking a sales account or ticking a scheme goes through
 * SetScheme, which redraws only the schemes. Save sends both keys and, on success, shows the
 * server's message.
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
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.SalesInvoice
{
    /// <summary>
    /// New sales invoice from a dispatch: its lines, totals and schemes come in, a sales account
    /// is set on the lines, schemes are selected and applied, then Save.
    /// </summary>
    [Activity(Label = "New Sales Invoice")]
    public class AddNewSalesInvoice : DocumentActivity, schemelistforInvoiceInterface
    {
        /// <summary>
        /// Both keys stay null until the new-invoice reply arrives, and every later request sends
        /// them. SetValue replaces entityKey with the one each accepted reply returns.
        /// </summary>
        string managerKey, entityKey;
        TextView txtTotals;
        ListView listLines, listSchemes;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_sales_invoice);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var spinnerDispatch = FindViewById<Spinner>(Resource.Id.spinnerDispatch);
            var spinnerSalesAccount = FindViewById<Spinner>(Resource.Id.spinnerSalesAccount);
            txtTotals = FindViewById<TextView>(Resource.Id.txtTotals);
            listLines = FindViewById<ListView>(Resource.Id.listLines);
            listSchemes = FindViewById<ListView>(Resource.Id.listSchemes);

            // The dispatch is sent by its DocName, and the reply carries the whole invoice built
            // from it.
            OnPick<DispatchTable>(spinnerDispatch, row => SetValue(user => new SalesInvoiceBAL().SetPicklistValues(user.AuthenticationToken, managerKey, row.DocName, entityKey)));
            // The sales account is sent by its ID as a string, and only the scheme list is
            // refreshed from the reply.
            OnPick<DispatchTable>(spinnerSalesAccount, row => SetScheme(user => new SalesInvoiceBAL().SetPropertyforSalesAccount(user.AuthenticationToken, managerKey, Convert.ToString(row.ID), entityKey)));
            FindViewById<Button>(Resource.Id.btnApplyScheme).Click += (c, e) =>
            {
                SetValue(user => new SalesInvoiceBAL().SetConfirmSchemeChangeValues(user.AuthenticationToken, managerKey, entityKey));
            };
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                Call(user => new SalesInvoiceBAL().DataSaveInNewSalesInvoice(user.AuthenticationToken, managerKey, entityKey),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The success test also needs at least one EntityDataMap entry, because the first
            // entry's EntityKey is read straight away. From then on, the reply's ManagerKey takes
            // the place of user.ProfileManagerKey.
            Call(user => new SalesInvoiceBAL().GetInfoForNewSalesInvoice(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), invoice =>
                Outcome(invoice.IsRequestSuccessful && invoice.EntityDataMap?.Count > 0, invoice.LastErrorMessage, () =>
                {
                    managerKey = invoice.ManagerKey;
                    entityKey = invoice.EntityDataMap[0].EntityKey;
                    Call(u => new SalesInvoiceBAL().GetPicklistInNewSalesInvoice(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerDispatch, "Select Dispatch", list.Data?.Table, r => r.DocName + " | " + r.Picklist));
                    Call(u => new SalesInvoiceBAL().GetSalesAccountList(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerSalesAccount, "Select Sales Account", list.Data?.Table, r => r.AccountName));
                }));
        }

        /// <summary>
        /// Sends a change whose reply carries the whole invoice: header totals, lines and schemes.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyDispatch>> call)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                var map = reply.EntityDataMap?.FirstOrDefault();
                // A reply with no map changes nothing on screen, and entityKey keeps its old
                // value.
                if (map == null) return;
                entityKey = map.EntityKey;
                var header = map.SaleInvoiceDocument?.FirstOrDefault();
                // A missing header leaves each figure blank, giving "Amount  | Scheme  | Total ".
                txtTotals.Text = "Amount " + header?.DocumentAmount + " | Scheme " + header?.SchemeAmount + " | Total " + header?.TotalAmount;
                // A missing line list or scheme list becomes an empty one, so the old rows are
                // cleared rather than left on screen.
                listLines.Adapter = new ViewEdit_salesInvoice_materialItems(map.SaleInvoiceLine ?? new List<PicklistMaterialList>());
                listSchemes.Adapter = new SalesInvoice_Scheme_listAdapter(reply.EntityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
            }));
        }

        /// <summary>
        /// Sends a line or scheme change; its reply carries the schemes.
        /// </summary>
        void SetScheme(Func<UserInfo, Task<SetPropertyStockPointList>> call)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                // Unlike SetValue, this path does not take a new entityKey from the reply.
                listSchemes.Adapter = new SalesInvoice_Scheme_listAdapter(reply.EntityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
            }));
        }

        /// <summary>
        /// Scheme ticks come in through schemelistforInvoiceInterface. Each is applied to the
        /// current invoice by entityKey, and the reply redraws the schemes.
        /// </summary>
        public void getIsFOCID(string schemeCode, bool isChecked)
        {
            SetScheme(user => new SalesInvoiceBAL().SetPropertyIsFOC(user.AuthenticationToken, managerKey, isChecked, entityKey));
        }

        public void getIsAppliedID(string schemeCode, bool isChecked)
        {
            SetScheme(user => new SalesInvoiceBAL().SetPropertyIsApplied(user.AuthenticationToken, managerKey, isChecked, entityKey));
        }

        public void getIsSelectID(string schemeCode, bool isChecked, string schemeGuid)
        {
            // Only the select tick sends a scheme GUID, which names the scheme being chosen.
            SetScheme(user => new SalesInvoiceBAL().SetPropertyIsSelect(user.AuthenticationToken, managerKey, isChecked, entityKey, schemeGuid));
        }
    }
}
