/*
 * Binds a list of CustomEntity181 records to the rows of an Android list view, one row per record
 * in list order. GetView inflates a row layout only when the list offers no recycled row. It then
 * looks up that row's six text views once and keeps them in an FvrReportViewHolder stored in the
 * row's Tag. Every later bind reads the holder back from the Tag and overwrites all six views with
 * the current record's values. As a result, a reused row shows the new record's document name,
 * type, amount, invoice number, billing type and trimmed date.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Adapters;
using MelvoBex.Activities;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    public class FVR_report_listItem_adapter : BaseAdapter<CustomEntity181>
    {
        /// <summary>
        /// Held by reference, not copied. The indexer, Count and GetView all read this same list,
        /// so changes its owner makes to it appear in later binds.
        /// </summary>
        List<CustomEntity181> fvrCustomEntity181;

        public FVR_report_listItem_adapter(List<CustomEntity181> fvrCustomEntity181)
        {
            this.fvrCustomEntity181 = fvrCustomEntity181;
        }


        public override CustomEntity181 this[int position]
        {
            get { return fvrCustomEntity181[position]; }
        }

        public override int Count
        {
            get { return fvrCustomEntity181.Count; }
        }

        public override long GetItemId(int position)
        {
            // Ids are just positions, so an id names a slot, not a record. After the list changes,
            // id 2 means whatever record is now third.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView; 
            FvrReportViewHolder holder;
            // A null convertView means there is no recycled row to reuse. Only then is a layout
            // inflated and its views looked up, which keeps FindViewById calls out of every
            // ordinary bind.
            if (row == null)
            {
                // Passing parent with attachToRoot false gives the row root layout params from the
                // parent, while leaving the attaching itself to the list view.
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FVR_Report_List_Items, parent, false);

                TextView DocName = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_to_distributor_name);
                TextView DocType = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_for_Document_type);
                TextView DocAmount = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_Quantity);
                // The holder property, not the view id, decides what a view shows. OriginalInvoice
                // holds the view whose id ends in Date_value, and DocDate the one whose id ends in
                // pending_quantity.
                TextView OriginalInvoice = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_Date_value);
                TextView DocDate = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_for_pending_quantity);
                TextView Division = row.FindViewById<TextView>(Resource.Id.fvr_report_listItem_text_view_for_division);
                row.Tag = new FvrReportViewHolder { DocName = DocName, DocAmount = DocAmount, DocDate = DocDate, DocType = DocType, OriginalInvoice = OriginalInvoice, Division = Division };
            }
            // Rows reaching this line were either tagged just above or were returned by an earlier
            // call with the same holder type, so the cast matches.
            holder = (FvrReportViewHolder)row.Tag;
            holder.DocName.Text = fvrCustomEntity181[position].TransactionDocName;
            holder.DocType.Text = fvrCustomEntity181[position].DocumentType;
            holder.DocAmount.Text = fvrCustomEntity181[position].DocAmount ;
            holder.OriginalInvoice.Text = fvrCustomEntity181[position].OriginalInvoiceNo;
            holder.Division.Text = fvrCustomEntity181[position].BillingType;
            var docDate = fvrCustomEntity181[position].DocDate;
            // Only the text before the first 'T' is shown, which drops a time part. Split always
            // returns at least one element, so dt[0] exists even when there is no 'T'. A record
            // with no date shows none, not the date of the row's earlier record.
            holder.DocDate.Text = "";
            if (docDate != null)
            {
                var dt = docDate.Split('T');
                holder.DocDate.Text = dt[0];
            }

            return row;
        }
    }

    internal class FVR_report_listItem_adapterViewHolder : Java.Lang.Object
    {
    }

    /// <summary>
    /// Caches one row's six text views. It derives from Java.Lang.Object so it can be stored in the
    /// Android View.Tag property.
    /// </summary>
    public class FvrReportViewHolder : Java.Lang.Object
    {
        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView DocAmount { get; set; }
        public TextView OriginalInvoice { get; set; }
        public TextView Division { get; set; }
        public TextView DocType { get; set; }
    }
}
