/*
 * Shows PicklistMaterialList entries for a sales order with item code, base code, unit, location,
 * quantity and rate, using the ListItemSalesMaterial layout shared with the invoice material list.
 * New rows are inflated once and their views kept in a SalesMaterialViewHolder in the Tag. Every
 * bind rewrites all six views from the item at that position, and nothing here edits the list or
 * reacts to taps.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{ 
  



    class sales_order_ViewEdit_Adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// The caller's list, kept by reference. Count and the indexer read it directly.
        /// </summary>
        List<PicklistMaterialList> materiallistObject;
        public sales_order_ViewEdit_Adapter(List<PicklistMaterialList> materiallistObject)
        {
            this.materiallistObject = materiallistObject;
        }

        public override PicklistMaterialList this[int position]
        {
            get { return materiallistObject[position]; }
        }
        public override int Count
        {
            get { return materiallistObject.Count; }

        }

        /// <summary>
        /// The position doubles as the id, so ids shift when items are inserted or removed.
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
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItemSalesMaterial, parent, false);
                TextView itemCode = row.FindViewById<TextView>(Resource.Id.material);
                TextView itemDescription = row.FindViewById<TextView>(Resource.Id.basecode);
                TextView uomObj = row.FindViewById<TextView>(Resource.Id.uom);
                 TextView locationobj = row.FindViewById<TextView>(Resource.Id.tv_location);
                 TextView Stockobj = row.FindViewById<TextView>(Resource.Id.tv_stockqty);
                TextView statusobj = row.FindViewById<TextView>(Resource.Id.tv_status);


                // The cast below expects this holder type, so a recycled view must come from this
                // adapter's own rows.
                row.Tag = new SalesMaterialViewHolder
                {
                    Material = itemCode,
                    BaseCode = itemDescription,
                    UOM = uomObj,
                    Location = locationobj,
                    QTY = Stockobj,
                    DPL = statusobj
                };
            }

            SalesMaterialViewHolder holder = (SalesMaterialViewHolder)row.Tag;
            holder.Material.Text = materiallistObject[position].ItemCode;
            holder.BaseCode.Text = materiallistObject[position].BaseItemCode;
            holder.UOM.Text = materiallistObject[position].UomName;
            // tv_stockqty, cached as QTY, shows Qty, and tv_status, cached as DPL, shows Rate.
            holder.QTY.Text = materiallistObject[position].Qty;
            holder.Location.Text = materiallistObject[position].LocationCode;
            holder.DPL.Text = materiallistObject[position].Rate;

            return row;

        }

    }
    class sales_order_ViewEdit_AdapterViewHolder : Java.Lang.Object
    {
    }
    public class SalesMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
        public TextView QTY { get; set; }
        public TextView DPL { get; set; }
        public TextView Location { get; set; }
    }

}
