/*
 * Shows DispatchTable records as sales invoice rows with document name, branch, total amount,
 * contact and date. It uses the same reuse as the sales return list: the layout is inflated once
 * per new row, and its views are cached in a holder in the Tag. Each call to GetView rewrites the
 * text from the item at that position, and the list is never changed here.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    class Sales_InvoiceList_Adapter : BaseAdapter<DispatchTable>
    {
        /// <summary>
        /// The caller's list, kept by reference. Each bind reads the item at the requested
        /// position, so that position must be below its Count.
        /// </summary>
        List<DispatchTable> salesInvoiceList;

        public Sales_InvoiceList_Adapter(List<DispatchTable> salesInvoiceList)
        {
            this.salesInvoiceList = salesInvoiceList;
        }

        public override DispatchTable this[int position]
        {
            get { return salesInvoiceList[position]; }
        }
        public override int Count
        {
            get { return salesInvoiceList.Count; }

        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;

            // Only a new row pays for inflation and view lookups. Recycled rows already carry
            // their holder in the Tag.
            if (row == null)
            {

                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Sales_InvoiceList_CustomAdapter, parent, false);



                TextView documentName = row.FindViewById<TextView>(Resource.Id.doc);

                TextView stockPoint = row.FindViewById<TextView>(Resource.Id.StockPoint);

                TextView amount = row.FindViewById<TextView>(Resource.Id.amount);
                TextView customer = row.FindViewById<TextView>(Resource.Id.customer);

                TextView date = row.FindViewById<TextView>(Resource.Id.date);
                TextView pos = row.FindViewById<TextView>(Resource.Id.Pos);


                // The cast below relies on this holder being in the Tag. A row from another layout
                // would not carry one of this type.
                row.Tag = new SalesInvoiceViewHolder
                {
                    DocumentName = documentName,
                    StockPoint = stockPoint,
                    Amount = amount,
                    Customer = customer,
                    Date = date,
                    POS = pos
                };
            }

            SalesInvoiceViewHolder holder = (SalesInvoiceViewHolder)row.Tag;

            holder.DocumentName.Text = salesInvoiceList[position].DocName;
            holder.StockPoint.Text = salesInvoiceList[position].BranchName;
            // Shows TotalAmount, not the InvoiceAmount used in the sales return list.
            holder.Amount.Text = salesInvoiceList[position].TotalAmount.ToString();
            holder.Customer.Text = salesInvoiceList[position].ContactName;
            // DocDate is shown as stored, with no date formatting.
            holder.Date.Text = salesInvoiceList[position].DocDate;

            return row;

        }

    }
    class Sales_InvoiceList_AdapterViewHolder : Java.Lang.Object
    {
    }
    public class SalesInvoiceViewHolder : Java.Lang.Object
    {
        public TextView DocumentName { get; set; }
        public TextView Amount { get; set; }
        public TextView Date { get; set; }
        public TextView StockPoint { get; set; }
        public TextView Customer { get; set; }
        public TextView POS { get; set; }
    }
}
