/*
 * Binds a list of DispatchTable rows to a ListView, each row showing document name, branch name,
 * customer name, date and the pick list it was created from. Reused rows carry their TextViews in
 * a DispatechesViewHolder kept in the row's Tag, so lookups happen only once per row. Item ids are
 * plain positions.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelvoBex.Adapters;
using MelvoBex.Models;
using Java.Lang;

namespace MelvoBex.Adapters
{
    class DispatechesListAdapter : BaseAdapter<DispatchTable>
    {
        /// <summary>
        /// Kept by reference, and the fragment that builds this adapter indexes the same list on
        /// item click, so both see the rows in the same order.
        /// </summary>
        private List<DispatchTable> dispatchTables;
        public DispatechesListAdapter(List<DispatchTable> dispatchTables)
        {
            this.dispatchTables = dispatchTables;
        }

        public override DispatchTable this[int position] { get { return dispatchTables[position]; } }

        public override int Count
        {
            get { return dispatchTables.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            DispatechesViewHolder holder;

            // Only a new row is inflated and has its views looked up; a reused row already holds
            // its holder in Tag.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DispatchItemList, parent, false);
                TextView txtViewDocName = row.FindViewById<TextView>(Resource.Id.txtViewDocName);
                TextView txtViewStockPointName = row.FindViewById<TextView>(Resource.Id.txtViewStockPointName);
                TextView txtViewDate = row.FindViewById<TextView>(Resource.Id.txtViewDate);
                TextView txtViewPickList = row.FindViewById<TextView>(Resource.Id.txtViewPicklist);
                TextView txtViewCustomerName = row.FindViewById<TextView>(Resource.Id.txtViewCustomerName);
                row.Tag = new DispatechesViewHolder { DocumentName = txtViewDocName, StockPoint = txtViewStockPointName, Customer= txtViewCustomerName, Date = txtViewDate, PickList= txtViewPickList };
            }
            holder = row.Tag as DispatechesViewHolder;
            holder.DocumentName.Text = dispatchTables[position].DocName;
            holder.StockPoint.Text = dispatchTables[position].BranchName;
            holder.Customer.Text = dispatchTables[position].ContactName;
            // DocDate is shown as stored; the fragment trims it to the part before 'T' before it
            // builds the adapter.
            holder.Date.Text = dispatchTables[position].DocDate;
            holder.PickList.Text = dispatchTables[position].PicklistCreateFrom;

            return row;
        }
    }
    class DispatechesListAdapterViewHolder : Java.Lang.Object
    {
     
    }
    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag stores a Java object.
    /// </summary>
    public class DispatechesViewHolder : Java.Lang.Object
    {
        public TextView DocumentName { get; set; }

        public TextView Date { get; set; }
        public TextView StockPoint { get; set; }
        public TextView Customer { get; set; }
        public TextView PickList { get; set; }
    }
}
