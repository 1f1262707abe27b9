/*
 * Lists invoice materials from PicklistMaterialList entries, showing item code, base item code,
 * unit, location, quantity and rate. GetView inflates the ListItemSalesMaterial layout for new
 * rows only and caches the six text views in an InvoiceMaterialViewHolder in the row's Tag. Every
 * bind overwrites all six from the item at that position. The sales order view/edit adapter uses
 * the same layout and view ids, so a change to that layout affects both lists.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{

    class ViewEdit_salesInvoice_materialItems : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// The caller's list, kept by reference. Positions passed to GetView index straight into
        /// it.
        /// </summary>
        List<PicklistMaterialList> materiallistObject;
        public ViewEdit_salesInvoice_materialItems(List<PicklistMaterialList> materiallistObject)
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
                // View ids and holder fields do not share names: tv_stockqty is cached as QTY and
                // tv_status as DPL.
                TextView locationobj = row.FindViewById<TextView>(Resource.Id.tv_location);
                TextView Stockobj = row.FindViewById<TextView>(Resource.Id.tv_stockqty);
                TextView statusobj = row.FindViewById<TextView>(Resource.Id.tv_status);


                row.Tag = new InvoiceMaterialViewHolder
                {
                    Material = itemCode,
                    BaseCode = itemDescription,
                    UOM = uomObj,
                    Location = locationobj,
                    QTY = Stockobj,
                    DPL = statusobj
                };
            }

            InvoiceMaterialViewHolder holder = (InvoiceMaterialViewHolder)row.Tag;
            holder.Material.Text = materiallistObject[position].ItemCode;
            holder.BaseCode.Text = materiallistObject[position].BaseItemCode;
            holder.UOM.Text = materiallistObject[position].UomName;
            // Qty, LocationCode and Rate are assigned straight to Text, so they are already
            // strings on the model.
            holder.QTY.Text = materiallistObject[position].Qty;
            holder.Location.Text = materiallistObject[position].LocationCode;
            // The view cached as DPL (tv_status) shows the item's Rate.
            holder.DPL.Text = materiallistObject[position].Rate;

            return row;

        }

    }
    class ViewEdit_salesInvoice_materialItemsViewHolder : Java.Lang.Object
    {
    }
    public class InvoiceMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
        public TextView QTY { get; set; }
        public TextView DPL { get; set; }
        public TextView Location { get; set; }
    }

}
