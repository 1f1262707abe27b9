/*
 * Provides one list-view row per SalesOrder in the given list, but fills every row with the same
 * fixed words rather than values from the record. Only Count depends on salesList, so the number
 * of rows follows the list while the text does not. Rows are still recycled through a
 * salesInvoiceListMaterialViewHolder kept in each row's Tag, and each bind rewrites all six views.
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
    class NewSales_Invoice_for_MaterialList_items_Adapter : BaseAdapter<SalesOrder>
    {
        /// <summary>
        /// Held by reference; only its length affects what is displayed.
        /// </summary>
        List<SalesOrder> salesList;

        public NewSales_Invoice_for_MaterialList_items_Adapter(List<SalesOrder> salesList)
        {
            this.salesList = salesList;
        }

        public override SalesOrder this[int position]
        {
            // Returns the record at that position, even though GetView does not show any of its
            // fields.
            get { return salesList[position]; }
        }

        public override int Count
        {
            get { return salesList.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;

            salesInvoiceListMaterialViewHolder holder;

            // A new row is inflated only when no recycled view is offered.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.new_sales_invoice_list_materialItems, parent, false);

                // Holder names and view ids differ. DocumentName holds text_view_Material, Amount
                // holds text_view_QTY, ApprovalStatus holds text_view_HSNCode, Date holds
                // text_view_BaseCode and Customer holds text_view_UOM.
                TextView DocumentName = row.FindViewById<TextView>(Resource.Id.text_view_Material);
                TextView StockPoint = row.FindViewById<TextView>(Resource.Id.text_view_StockPoint);
                TextView Amount = row.FindViewById<TextView>(Resource.Id.text_view_QTY);
                TextView ApprovalStatus = row.FindViewById<TextView>(Resource.Id.text_view_HSNCode);
                TextView Date = row.FindViewById<TextView>(Resource.Id.text_view_BaseCode);
                TextView Customer = row.FindViewById<TextView>(Resource.Id.text_view_UOM);
                row.Tag = new salesInvoiceListMaterialViewHolder { DocumentName = DocumentName, StockPoint = StockPoint, Amount = Amount, ApprovalStatus = ApprovalStatus, Date = Date, Customer = Customer };
            }
            holder = (salesInvoiceListMaterialViewHolder)row.Tag;
            // Each fixed string goes to the view behind that holder property. For example, "qty"
            // lands in the view with id text_view_QTY through Amount, and "Base Code" in
            // text_view_BaseCode through Date.
            holder.DocumentName.Text = "material";
            holder.StockPoint.Text = "Location";
            holder.Amount.Text = "qty";
            holder.ApprovalStatus.Text = "DPL";
            holder.Date.Text = "Base Code";
            holder.Customer.Text = "UOM";

            return row;
        }

       
    }

    internal class NewSales_Invoice_for_MaterialList_items_AdapterViewHolder : Java.Lang.Object
    {
    }

    public class salesInvoiceListMaterialViewHolder : Java.Lang.Object
    {
        public TextView DocumentName { get; set; }
        public TextView Amount { get; set; }
        public TextView Date { get; set; }
        public TextView StockPoint { get; set; }
        public TextView Customer { get; set; }
        public TextView ApprovalStatus { get; set; }
        public TextView validTill { get; set; }
    }
}
