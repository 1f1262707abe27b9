/*
 * Displays PicklistMaterialList entries as rows showing item code, HSN/SAC code, two discounts,
 * total amount and a quantity. Rows follow the recycling pattern: a layout is inflated and its six
 * text views are cached in a GRNMaterialViewHolder only when no reusable row is offered. Each bind
 * then reads the holder from the row's Tag and copies the entry's string values into all six
 * views.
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
    class NewGRN_material_list_adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// Held by reference; row n shows element n of this list.
        /// </summary>
        List<PicklistMaterialList> materialLists;
        public NewGRN_material_list_adapter(List<PicklistMaterialList> materialLists)
        {
            this.materialLists = materialLists;
        }
        public override PicklistMaterialList this[int position]
        {
            get { return materialLists[position]; }
        }

        public override int Count
        {
            get { return materialLists.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            GRNMaterialViewHolder holder;
            // Only a new row is inflated and searched for views; reused rows go straight to
            // binding.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.New_MaterialListItem_GRN, parent, false);

                // var and TextView mean the same here, since FindViewById<TextView> already types
                // the result.
                var Material = row.FindViewById<TextView>(Resource.Id.text_view_Material);
                TextView HSNCode = row.FindViewById<TextView>(Resource.Id.text_view_HSNCode);
                TextView CDDistcount = row.FindViewById<TextView>(Resource.Id.text_view_CDDistcount);
                var HODiscount = row.FindViewById<TextView>(Resource.Id.text_view_HODiscount);
                TextView Amount = row.FindViewById<TextView>(Resource.Id.text_view_Amount);
                TextView ReceivedQty = row.FindViewById<TextView>(Resource.Id.text_view_quantity);
                row.Tag = new GRNMaterialViewHolder { Material = Material, HSNCode = HSNCode, Amount = Amount, HODiscount = HODiscount, CDDistcount = CDDistcount, ReceivedQty = ReceivedQty };
            }
            holder = (GRNMaterialViewHolder)row.Tag;
            holder.Material.Text = materialLists[position].ItemCode;
            holder.HSNCode.Text = materialLists[position].HSNSACCode;
            // Values are strings placed into the views unchanged, with no number formatting.
            holder.CDDistcount.Text = materialLists[position].CDDiscount;
            holder.HODiscount.Text = materialLists[position].HODiscount;
            holder.Amount.Text = materialLists[position].TotalAmount;
            // The quantity column shows VirtualQty, whereas the pick-list and purchase-order
            // adapters show Qty.
            holder.ReceivedQty.Text = materialLists[position].VirtualQty;


            return row;
        }
    }

    internal class NewGRN_material_list_adapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Caches one row's six text views in View.Tag.
    /// </summary>
    public class GRNMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView HODiscount { get; set; }
        public TextView CDDistcount { get; set; }
        public TextView ReceivedQty { get; set; }
        public TextView Amount { get; set; }
        public TextView HSNCode { get; set; }
    }
}
