/*
 * Shows a stored sales invoice without changing it. OnCreate loads the invoice named by the
 * InvoiceListID intent extra. It fills the document line and totals from the first map's header,
 * and the lines and schemes from the first map and the first data set. No further request is made,
 * and back closes the screen.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Sales_Invoice
{
    /// <summary>
    /// A stored sales invoice: its header with totals, lines and schemes.
    /// </summary>
    [Activity(Label = "Sales Invoice")]
    public class ViewEdit_SalesInvoice : DocumentActivity, schemelistforInvoiceInterface
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_sales_invoice);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            // The profile manager key is sent here. No manager or entity key is kept, because no
            // later request needs one.
            Call(user => new SalesInvoiceBAL().GetInfoByListID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Intent.GetStringExtra("InvoiceListID")), invoice =>
                Outcome(invoice.IsRequestSuccessful && invoice.EntityDataMap?.Count > 0, invoice.LastErrorMessage, () =>
                {
                    var map = invoice.EntityDataMap[0];
                    var header = map.SaleInvoiceDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        // Only the part of DocDate before 'T' is kept, so a date-time value loses
                        // its time. A value with no 'T' stays whole, and a null DocDate leaves
                        // that slot empty.
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0] + " | " + header.ContactName + " | " + header.BranchName;
                        FindViewById<TextView>(Resource.Id.txtTotals).Text = "Amount " + header.DocumentAmount + " | Scheme " + header.SchemeAmount + " | Total " + header.TotalAmount;
                    }
                    // A missing line list or scheme list is shown as an empty one.
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new ViewEdit_salesInvoice_materialItems(map.SaleInvoiceLine ?? new List<PicklistMaterialList>());
                    // The scheme adapter takes this activity as its listener through
                    // schemelistforInvoiceInterface.
                    FindViewById<ListView>(Resource.Id.listSchemes).Adapter = new SalesInvoice_Scheme_listAdapter(invoice.EntityDataSet?.FirstOrDefault()?.CustomEntity111 ?? new List<CustomEntity111>(), this);
                }));
        }

        // A stored invoice is shown, not changed: its scheme ticks send nothing.
        public void getIsFOCID(string schemeCode, bool isChecked)
        {
        }

        public void getIsAppliedID(string schemeCode, bool isChecked)
        {
        }

        public void getIsSelectID(string schemeCode, bool isChecked, string schemeGuid)
        {
        }
    }
}
