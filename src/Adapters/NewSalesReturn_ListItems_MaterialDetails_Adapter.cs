/*
 * Displays PicklistMaterialList entries for a sales return as rows of item code, base code,
 * HSN/SAC code, remaining quantity and quantity, each with a delete icon. When an
 * SRMaterialInterface callback is supplied, the icon is visible and a tap passes the row's item
 * code and GUID to deleteListitem. With no callback, the icon is hidden and no handler is
 * attached. Rows are recycled through a holder kept in the row's Tag, and the icon's Tag is
 * rewritten on every bind with the current position.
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
    class NewSalesReturn_ListItems_MaterialDetails_Adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// Held by reference. Both the bind code and the delete handler index this list by
        /// position.
        /// </summary>
        List<PicklistMaterialList> salesReturnListObject;
        /// <summary>
        /// May be null, meaning the rows are shown without delete support.
        /// </summary>
        SRMaterialInterface callback;

        public NewSalesReturn_ListItems_MaterialDetails_Adapter(List<PicklistMaterialList> salesReturnList, SRMaterialInterface callback)
        {
            salesReturnListObject = salesReturnList;
            this.callback = callback;
        }

        public override PicklistMaterialList this[int position]
        {
            get { return salesReturnListObject[position]; }
        }

        public override int Count
        {
            get { return salesReturnListObject.Count; }
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so they do not follow a record if the list is reordered.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;
            salesReturnListMaterialViewHolder holder;

            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.NewSalesReturnItemDetailsList, parent, false);

                var Material = row.FindViewById<TextView>(Resource.Id.text_view_Material);
                TextView BaseCode = row.FindViewById<TextView>(Resource.Id.text_view_BaseCode);                
                TextView QTY = row.FindViewById<TextView>(Resource.Id.text_view_QTY);
                TextView HsnCode = row.FindViewById<TextView>(Resource.Id.text_view_HSNCode);
                TextView Pending = row.FindViewById<TextView>(Resource.Id.text_view_Pending);
                // The icon stays out of the holder and is looked up again by id on each bind to
                // update its Tag.
                var deleteMaterial=row.FindViewById<ImageView>(Resource.Id.image_view_delete);
                row.Tag = new salesReturnListMaterialViewHolder { Material = Material,BaseCode=BaseCode, HsnCode= HsnCode, Pending = Pending, QTY = QTY };
                // Visibility and the handler are set only when a row is inflated. Since callback
                // never changes after construction, recycled rows keep the right state; the
                // handler reads the position from the icon's Tag, set on every bind.
                if (callback == null)
                {
                    deleteMaterial.Visibility = ViewStates.Gone;
                }
                else
                {
                    deleteMaterial.Visibility = ViewStates.Visible;
                    deleteMaterial.Click += (c,e)=>
                    {
                        // The position is taken from the icon's Tag at tap time, so it matches the
                        // entry most recently bound to this row.
                        int itemPosition = (int)deleteMaterial.Tag;
                        // Only the identifiers leave the adapter; the list itself is not changed
                        // here.
                        callback.deleteListitem(salesReturnListObject[itemPosition].ItemCode, salesReturnListObject[itemPosition].GUID);

                    };
                }
            }
            // The icon's Tag is set on every bind, including for recycled rows, so the handler
            // attached at inflation reads the current position rather than the one the row first
            // showed.
            row.FindViewById<ImageView>(Resource.Id.image_view_delete).Tag = position;
            holder = (salesReturnListMaterialViewHolder)row.Tag;

            holder.Material.Text = salesReturnListObject[position].ItemCode;
            holder.BaseCode.Text = salesReturnListObject[position].BaseItemCode;
            holder.HsnCode.Text = salesReturnListObject[position].HSNSACCode;
            // Pending shows RemainingQty and QTY shows Qty, both copied as stored strings.
            holder.Pending.Text = salesReturnListObject[position].RemainingQty;
            holder.QTY.Text = salesReturnListObject[position].Qty;

            return row;

        }

    }

    internal class NewSalesReturn_ListItems_MaterialDetails_AdapterViewHolder : Java.Lang.Object
    {
    }

    /// <summary>
    /// Caches five text views of one row in View.Tag.
    /// </summary>
    public class salesReturnListMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView HsnCode { get; set; }
        public TextView Pending { get; set; }
        public TextView QTY { get; set; }
    }
}
