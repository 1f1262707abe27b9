/*
 * Binds the material lines of a sales order, each a PicklistMaterialList, into list rows, and
 * passes a tap on a row's delete icon to the SOMaterialInterface callback with that line's
 * ItemCode and GUID. GetView inflates a row only when no recycled view is given. It caches the
 * row's text views in a salesOrderListMaterialViewHolder on the row's Tag and refills them from
 * the list on every call. The row's position is written to the delete icon's Tag on each bind, so
 * the handler added once at inflation acts on the line the row shows now.
 */
using MelvoBex.Models;
using Java.Lang;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;

namespace MelvoBex.Adapters
{
    class NewSales_Order_Materialitems_Adapter : BaseAdapter<PicklistMaterialList>
    {

        /// <summary>
        /// The caller's own list, not a copy, so Count and the rows follow changes made to it.
        /// </summary>
        List<PicklistMaterialList> materilItemsList;
        SOMaterialInterface callback;

        public NewSales_Order_Materialitems_Adapter(List<PicklistMaterialList> materilItemsList, SOMaterialInterface callback)
        {
            this.materilItemsList = materilItemsList;
            this.callback = callback;

        }


        public override PicklistMaterialList this[int position]
        {
            get { return materilItemsList[position]; }
        }

        public override int Count => materilItemsList.Count;

        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_sales_order_material_items, parent, false);


                var material = view.FindViewById<TextView>(Resource.Id.txtMaterialView);
                var BaseCode = view.FindViewById<TextView>(Resource.Id.txtViewBaseCode);
                var UOM = view.FindViewById<TextView>(Resource.Id.txtViewType);
                var Location = view.FindViewById<TextView>(Resource.Id.txtViewLocation);
                var QTY = view.FindViewById<TextView>(Resource.Id.txtViewQuantity);
                var DPL = view.FindViewById<TextView>(Resource.Id.txtViewRate);
                var deleteIcon = view.FindViewById<ImageView>(Resource.Id.imarchivematinew);

                view.Tag = new salesOrderListMaterialViewHolder() { Material = material, BaseCode = BaseCode, UOM = UOM, Location = Location, QTY = QTY, DPL = DPL };
                // Added only at inflation, so each row view gets one handler. It reads the
                // position from the icon's Tag instead of capturing position, which would go stale
                // once the row is recycled.
                deleteIcon.Click += delegate {
                    //Delete material
                    int itemPosition = (int)deleteIcon.Tag;
                    callback.deleteListitem(materilItemsList[itemPosition].ItemCode, materilItemsList[itemPosition].GUID);
                };
               
               

            }

            // Set on every bind, for new and recycled rows alike, so a later click reads the
            // current position.
            view.FindViewById<ImageView>(Resource.Id.imarchivematinew).Tag = position;

            var holder = (salesOrderListMaterialViewHolder)view.Tag;
            // The generic item code is shown when present; a null or empty one falls back to
            // ItemCode.
            if (!string.IsNullOrEmpty(materilItemsList[position].GenericItemCode))
            {
                holder.Material.Text = materilItemsList[position].GenericItemCode;
            }

            else
            {
                holder.Material.Text = materilItemsList[position].ItemCode;
            }
            holder.BaseCode.Text = materilItemsList[position].BaseItemCode;
            holder.UOM.Text = materilItemsList[position].UomName;
            holder.QTY.Text = materilItemsList[position].Qty;
            holder.Location.Text = materilItemsList[position].LocationCode;
            holder.DPL.Text = materilItemsList[position].Rate;
            return view;
        }
    }

    class NewSales_Order_Materialitems_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Caches a row's text views so that rebinding skips the FindViewById lookups.
    /// </summary>
    public class salesOrderListMaterialViewHolder : Java.Lang.Object
    {

        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
        public TextView QTY { get; set; }
        public TextView DPL { get; set; }
        public TextView Location { get; set; }

    }
}
