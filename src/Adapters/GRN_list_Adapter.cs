/*
 * Feeds a list of Table records to an Android list view, one row per record. Each row shows the
 * document name, branch name, total amount, supplier invoice number and date, and document date. A
 * row layout is inflated only when no recycled view is offered. Its six text views are cached in a
 * GRNViewHolder kept in the row's Tag, and every bind overwrites all six with the current record's
 * values.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    class GRN_list_Adapter : BaseAdapter<Table>
    {
        /// <summary>
        /// Held by reference; positions index straight into it, so row n always shows element n.
        /// </summary>
        List<Table> purchaseList;

        public GRN_list_Adapter(List<Table> purchaseList)
        {
            this.purchaseList = purchaseList;
        }

        public override Table this[int position]
        {
            get { return purchaseList[position]; }
        }

        public override int Count
        {
            get { return purchaseList.Count; }
        }

        public override long GetItemId(int position)
        {
            // The id is the position, so it identifies a slot rather than a particular record.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            GRNViewHolder holder;
            // Inflating and looking up views happens only for a new row. Recycled rows skip
            // straight to binding through the cached holder.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_goods_receiptnote, parent, false);

                TextView DocName = row.FindViewById<TextView>(Resource.Id.text_view_DocNo);
                TextView StockPoint = row.FindViewById<TextView>(Resource.Id.text_view_StockPoint1);
                TextView GrandTotal = row.FindViewById<TextView>(Resource.Id.text_view_Amount);
                TextView DocDate = row.FindViewById<TextView>(Resource.Id.text_view_billDate);
                // The views whose ids mention Fenbelix receive the record's supplier invoice date
                // and number, as the bind lines below show.
                TextView FenbelixInvoiceDate = row.FindViewById<TextView>(Resource.Id.text_view_FenbelixBillDate);
                TextView FenbelixInvoiceNo = row.FindViewById<TextView>(Resource.Id.text_view_FenbelixBillNo);
           
                row.Tag = new GRNViewHolder { DocName = DocName, StockPoint = StockPoint, GrandTotal = GrandTotal , DocDate = DocDate, FenbelixInvoiceDate = FenbelixInvoiceDate, FenbelixInvoiceNo = FenbelixInvoiceNo };
            }
            holder = (GRNViewHolder)row.Tag;
            holder.DocName.Text = purchaseList[position].DocName;
            holder.StockPoint.Text = purchaseList[position].BranchName;
            // The total passes through Convert.ToInt64 before display, so it is shown as a whole
            // number with no decimal part.
            holder.GrandTotal.Text = Convert.ToInt64(purchaseList[position].TotalAmount).ToString();
            holder.FenbelixInvoiceNo.Text = purchaseList[position].SupplierInvoiceNo;
            // Both dates are shown exactly as stored, without the trimming at 'T' that the FVR
            // report adapter applies to DocDate.
            holder.FenbelixInvoiceDate.Text = purchaseList[position].SupplierInvoiceDate;
            holder.DocDate.Text = purchaseList[position].DocDate;
           
            return row;
        }
    }

    internal class GRN_list_AdapterViewHolder : Java.Lang.Object
    {
     }

    /// <summary>
    /// Holds the six text views of one row. Deriving from Java.Lang.Object lets it be kept in
    /// View.Tag.
    /// </summary>
    public class GRNViewHolder : Java.Lang.Object
    {
        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView StockPoint { get; set; }
        public TextView GrandTotal { get; set; }
        public TextView FenbelixInvoiceNo { get; set; }
        public TextView FenbelixInvoiceDate { get; set; }
    }
}
