/*
 * Lists sales orders, each a Table record, in rows of sales_order_list_item_layout. Each row shows
 * name, company, total, contact, date and two status texts. GetView inflates a row only when no
 * recycled view is supplied and caches seven text views in a ViewHolder on the Tag. On each call
 * it rewrites them all from the record at that position.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using Java.Lang;
using System.Collections.Generic;
using System;

namespace MelvoBex.Adapters
{
    class SalesOrderListAdapter : BaseAdapter<Table>
    {
        /// <summary>
        /// The caller's own list, so Count and the rows follow it.
        /// </summary>
        List<Table> salesList;
        /// <summary>
        /// Both fields are reassigned each time a row is inflated, so they point only at the views
        /// of the most recently inflated row. Binding goes through the holder instead.
        /// </summary>
        ImageView statusNamewithImage;
        TextView docStatus;

        public SalesOrderListAdapter(List<Table> salesList)
        {
            this.salesList = salesList;
        }

        public override Table this[int position]
        {
            get { return salesList[position]; }
        }

        public override int Count => salesList.Count;

        /// <summary>
        /// Ids are positions, not record keys.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sales_order_list_item_layout, parent, false);


                var DocumentName = view.FindViewById<TextView>(Resource.Id.txtDocName);
                var CompanyName = view.FindViewById<TextView>(Resource.Id.txtCompanyName);
                var TotalAmount = view.FindViewById<TextView>(Resource.Id.txtAmount);
                var DocDate = view.FindViewById<TextView>(Resource.Id.txtDate);
                var ContactName = view.FindViewById<TextView>(Resource.Id.txtContactName);
                var FenbelixStatusName = view.FindViewById<TextView>(Resource.Id.txtAkzcostatus);
                // The status text view is kept in this field and is also put in the holder as
                // StatusName.
                docStatus = view.FindViewById<TextView>(Resource.Id.txtstatus);
                statusNamewithImage = view.FindViewById<ImageView>(Resource.Id.statusImage);



                view.Tag = new ViewHolder()
                {
                    DocName = DocumentName,
                    CompanyName = CompanyName,
                    TotalAmount = TotalAmount,
                    ContactName = ContactName,
                    DocDate = DocDate,
                    FenbelixStatusName = FenbelixStatusName,
                    StatusName = docStatus
                  

                };

            }

            var holder = (ViewHolder)view.Tag;

            // Every cached field is set on each call, so a reused row shows nothing from its
            // earlier record.
            holder.DocName.Text = salesList[position].DocName;
            holder.CompanyName.Text = salesList[position].CompanyName;
            // The total is shown as a whole number from Convert.ToInt64, without currency or
            // grouping.
            holder.TotalAmount.Text = System.Convert.ToInt64(salesList[position].TotalAmount).ToString();
            holder.ContactName.Text = salesList[position].ContactName;
            holder.DocDate.Text = salesList[position].DocDate;
            // Two separate statuses are shown, FenbelixStatusName and StatusName, each in its own
            // view.
            holder.FenbelixStatusName.Text = salesList[position].FenbelixStatusName;
            holder.StatusName.Text = salesList[position].StatusName;

            return view;
        }
    }

    class SalesOrderListAdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// A holder with many views; this adapter fills only DocName, CompanyName, TotalAmount,
    /// ContactName, DocDate, FenbelixStatusName and StatusName, and leaves the rest null.
    /// </summary>
    public class ViewHolder : Java.Lang.Object
    {
        public TextView ID { get; set; }
        public TextView ViewID { get; set; }
        public TextView EntityType { get; set; }
        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView BranchID { get; set; }

        public TextView SalesPersonID { get; set; }
        public TextView ContactID { get; set; }
        public TextView RequestedDate { get; set; }
        public TextView PromisedDate { get; set; }
        public TextView ValidityDate { get; set; }
        public TextView CompanyID { get; set; }
        public TextView ContactPersonID { get; set; }

        public TextView BranchName { get; set; }
        public TextView SalesPersonName { get; set; }
        public TextView ContactName { get; set; }
        public TextView CompanyName { get; set; }
        public TextView TotalAmount { get; set; }
        public TextView CreateFrom { get; set; }
        public TextView FenbelixStatusName { get; set; }
        public TextView StatusName { get; set; }

        public TextView RowNumber { get; set; }
    }
}
