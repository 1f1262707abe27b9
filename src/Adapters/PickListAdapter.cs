/*
 * Shows pick-list documents, each a Table record, as list rows built from
 * sales_order_list_item_layout. A row is inflated only when no recycled view is supplied, and its
 * text views are kept in a PickListViewHolder on the Tag. Every call then rewrites all fields,
 * including the open or closed status, so a reused row shows nothing from its earlier record.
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
    class PickListAdapter : BaseAdapter<Table>
    {
        List<Table> pickListObject;
        RelativeLayout mainRelativeLayout;

        public PickListAdapter(List<Table> pickListObject)
        {
            this.pickListObject = pickListObject;
        }

        public override Table this[int position]
        {
            get { return pickListObject[position]; }
        }

        public override int Count => pickListObject.Count;

        /// <summary>
        /// The id is just the position, so it does not stay with a record if the list is reordered.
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
                var BranchName = view.FindViewById<TextView>(Resource.Id.txtBranchname);
                var ContactName = view.FindViewById<TextView>(Resource.Id.txtContactName);
                var DocDate = view.FindViewById<TextView>(Resource.Id.txtDate);
                var ReqValidityDate = view.FindViewById<TextView>(Resource.Id.txtReqDateValidity);
                mainRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.activefrag_mainrelativelayout);



                view.Tag = new PickListViewHolder()
                {
                    DocName = DocumentName,
                    BranchName = BranchName,
                    ContactName = ContactName,
                    DocDate = DocDate,
                    ReqValidityDate = ReqValidityDate

                };

            }

            // The status view is not in the holder, so it is looked up again on each bind.
            var StatusName = view.FindViewById<TextView>(Resource.Id.txtstatus);

            // Only a true IsClosed shows Closed; any other value shows Open.
            if (pickListObject[position].IsClosed == true)
            {
                StatusName.Text = "Closed";


            }
            else
            {
                StatusName.Text = "Open";
            }

            var holder = (PickListViewHolder)view.Tag;

            // The fields are copied as they come, and the dates are shown without formatting.
            holder.DocName.Text = pickListObject[position].DocName;
            holder.BranchName.Text = pickListObject[position].BranchName;
            holder.ContactName.Text = pickListObject[position].ContactName;
            holder.DocDate.Text = pickListObject[position].DocDate;
            holder.ReqValidityDate.Text = pickListObject[position].ReqValidityDate;

            return view;
        }
    }

    class PickListAdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Holds the row's text views; the status view is kept out of it.
    /// </summary>
    public class PickListViewHolder : Java.Lang.Object
    {
        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView BranchName { get; set; }
        public TextView ReqValidityDate { get; set; }
        public TextView ContactName { get; set; }
    }
}
