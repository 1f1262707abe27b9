/*
 * Binds a list of PickListTable rows to a ListView, one row per item showing document name,
 * customer name, contact code, total amount and document date. Reused rows keep their five
 * TextView references in a CNSummaryReportViewHolder stored in the row's Tag. The inflate and
 * lookups therefore run only for new rows, and each later bind just sets text.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MelvoBex.Adapters;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    class CNSummary_report_listItem_adapter : BaseAdapter<PickListTable>
    {
        /// <summary>
        /// This is the caller's list object itself, and Count, the indexer and GetView all read it
        /// directly.
        /// </summary>
        private List<PickListTable> creditNoteRows;
        public CNSummary_report_listItem_adapter(List<PickListTable> creditNoteRows)
        {
            this.creditNoteRows = creditNoteRows;
        }

        public override PickListTable this[int position] { get { return creditNoteRows[position]; } }

        public override int Count
        {
            get { return creditNoteRows.Count; }
        }

        /// <summary>
        /// The id is the position, so a click handler can use it as an index into the same list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            CNSummaryReportViewHolder holder;

            // A null convertView means no row is available for reuse, so a row is inflated and its
            // views are looked up once.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CreditNoteSummaryreportduplicateEntry, parent, false);
                TextView txtDocName = row.FindViewById<TextView>(Resource.Id.txtVewDocName);
                TextView customer = row.FindViewById<TextView>(Resource.Id.txtViewCustomerName);
                TextView ContactCode = row.FindViewById<TextView>(Resource.Id.txtContactCode);
                TextView GrandTotal = row.FindViewById<TextView>(Resource.Id.txtViewGrandTotal);
                TextView docDate = row.FindViewById<TextView>(Resource.Id.txtVewDocDate);
                row.Tag = new CNSummaryReportViewHolder { DocName = txtDocName, GrandTotal = GrandTotal, DocDate = docDate, Customer = customer, ContactCode = ContactCode };
            }
            holder = row.Tag as CNSummaryReportViewHolder;
            holder.DocName.Text = creditNoteRows[position].DocName;
            holder.Customer.Text = creditNoteRows[position].ContactName;
            holder.ContactCode.Text = creditNoteRows[position].CreditContactCode;

            holder.GrandTotal.Text = creditNoteRows[position].TotalAmount;
            string date = creditNoteRows[position].DocDate;
            // Cleared first so that a reused row never keeps the previous item's date when this
            // item's date is null.
            holder.DocDate.Text = "";
            if (date != null)
            {
                // Keeps the text before the first 'T', so a value shaped like yyyy-MM-ddTHH:mm:ss
                // shows as yyyy-MM-dd, and a value with no 'T' is shown whole.
                string[] split = date.Split('T');
                holder.DocDate.Text = split[0];
            }
            return row;
        }
    }

    class CNSummary_report_listItem_adapterViewHolder : Java.Lang.Object
    {

    }
    public class CNSummaryReportViewHolder : Java.Lang.Object
    {
        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView GrandTotal { get; set; }
        public TextView ContactCode { get; set; }
        public TextView Customer { get; set; }
    }
}
