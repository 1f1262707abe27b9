/*
 * Lists purchase orders, each a Table record, in rows of cardview_listitem_puchaseorder showing
 * name, billing type, total, status and date. A row is inflated only when no recycled view is
 * supplied, and its five text views are kept in a purchaseViewHolder on the Tag. Every call
 * rebinds them from the record at that position.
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
    class Purshace_Order_listAdapter : BaseAdapter<Table>
    {
        /// <summary>
        /// The caller's list itself, not a copy.
        /// </summary>
        List<Table> purchaseList;

        public Purshace_Order_listAdapter(List<Table> purchaseList)
        {
            this.purchaseList = purchaseList;
        }


        public override Table this[int position]
        {
            get { return purchaseList[position]; }
        }

        public override int Count => purchaseList.Count;

        /// <summary>
        /// The position is the row id, so the id is not stable if the list is reordered.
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_listitem_puchaseorder, parent, false);

                var DocName = view.FindViewById<TextView>(Resource.Id.txtDocName);
                var BillingType = view.FindViewById<TextView>(Resource.Id.txtBillingType);
                var GrandTotal = view.FindViewById<TextView>(Resource.Id.grandtotal);
                var DocDate = view.FindViewById<TextView>(Resource.Id.txtDate);
                var StausName = view.FindViewById<TextView>(Resource.Id.txtStatus);
               

                view.Tag = new purchaseViewHolder()
                {
                    DocName = DocName,
                    BillingType = BillingType,
                    GrandTotal = GrandTotal,
                    DocDate = DocDate,
                    Status = StausName
                       
                   

                };

            }

            var holder = (purchaseViewHolder)view.Tag;

            holder.DocName.Text = purchaseList[position].DocName;
            holder.BillingType.Text = purchaseList[position].BillingTypeName;
            // The total goes through Convert.ToInt64 and is shown as a whole number, with no
            // currency sign or separators.
            holder.GrandTotal.Text = System.Convert.ToInt64(purchaseList[position].TotalAmount).ToString();
            holder.Status.Text = purchaseList[position].Status;
            // The date is shown as stored, without trimming.
            holder.DocDate.Text = purchaseList[position].DocDate;


            return view;
        }
    }

    class Purshace_Order_listAdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Cached views of one purchase order row.
    /// </summary>
    public class purchaseViewHolder : Java.Lang.Object
    {

        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView BillingType { get; set; }
        public TextView GrandTotal { get; set; }
        public TextView RefNo { get; set; }
        public TextView Status { get; set; }

    }
}
