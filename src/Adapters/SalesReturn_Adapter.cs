/*
 * Shows DispatchTable records as sales return rows with document name, branch, invoice amount,
 * contact and date. GetView inflates the row layout only when no recycled view is given and caches
 * its text views in a holder stored in the row's Tag. It then fills them from the item at the
 * given position, with no click handling and no change to the list.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    class SalesReturn_Adapter : BaseAdapter<DispatchTable>
    {
        /// <summary>
        /// The caller's list, read by position on each bind. Count and the indexer come straight
        /// from it.
        /// </summary>
        List<DispatchTable> salesReturnList;
        public SalesReturn_Adapter(List<DispatchTable> salesReturnList)
        {
            this.salesReturnList = salesReturnList;
        }

        public override DispatchTable this[int position]
        {
            get { return salesReturnList[position]; }
        }
        public override int Count
        {
            get { return salesReturnList.Count; }

        }

        /// <summary>
        /// The id equals the position, so it does not follow an item through reordering.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;

            if (row == null)
            {

                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SalesReturnListCustomAdapter, parent, false);



                TextView documentName = row.FindViewById<TextView>(Resource.Id.doc);

                TextView stockPoint = row.FindViewById<TextView>(Resource.Id.StockPoint);

                TextView amount = row.FindViewById<TextView>(Resource.Id.amount);
                TextView customer = row.FindViewById<TextView>(Resource.Id.customer);

                TextView date = row.FindViewById<TextView>(Resource.Id.date);



                row.Tag = new SalesReturnViewHolder
                {
                    DocumentName = documentName,
                    StockPoint = stockPoint,
                    Amount = amount,
                    Customer = customer,
                    Date = date
                };
            }

            // Reached for both new and recycled rows. Every field is overwritten here, so no text
            // from a previous item remains.
            SalesReturnViewHolder holder = (SalesReturnViewHolder)row.Tag;

            holder.DocumentName.Text = salesReturnList[position].DocName;
            holder.StockPoint.Text = salesReturnList[position].BranchName;
            // This list shows InvoiceAmount, turned into text by Convert.ToString, while the
            // invoice list shows TotalAmount.
            holder.Amount.Text = Convert.ToString(salesReturnList[position].InvoiceAmount);
            holder.Customer.Text = salesReturnList[position].ContactName;
            // DocDate is assigned as is, so it appears in whatever string form the record holds.
            holder.Date.Text = salesReturnList[position].DocDate;

            return row;

        }

    }
    class SalesReturn_AdapterViewHolder : Java.Lang.Object
    {
    }
    public class SalesReturnViewHolder : Java.Lang.Object
    {
        public TextView DocumentName { get; set; }
        public TextView Amount { get; set; }
        public TextView Date { get; set; }
        public TextView StockPoint { get; set; }
        public TextView Customer { get; set; }

    }

}
