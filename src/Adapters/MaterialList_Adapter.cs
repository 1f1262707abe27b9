/*
 * Shows a list of StockpointTable records as two-column rows of code and name in an Android list
 * view. A layout is inflated, and its two text views are cached in a MaterialListItemViewHolder,
 * only for a new row. Each bind reads the holder back from the row's Tag and writes the record's
 * Code and Name, so a recycled row never keeps old text.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    class MaterialList_Adapter : BaseAdapter<StockpointTable>
    {
        /// <summary>
        /// Held by reference. Position n maps straight to element n, with no offset or filtering.
        /// </summary>
        List<StockpointTable> materialList;

        public MaterialList_Adapter(List<StockpointTable> materialList)
        {
            this.materialList = materialList;
        }

        public override StockpointTable this[int position]
        {
            get { return materialList[position]; }
        }

        public override int Count
        {
            get { return materialList.Count; }
        }

        public override long GetItemId(int position)
        {
            // Ids equal positions, so they name slots rather than records.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;

            MaterialListItemViewHolder holder;

            // A null convertView is the only case that pays for inflation and view lookup.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HO_Sp_Material_Pick_ItemRow, parent, false);
                TextView ItemCode = row.FindViewById<TextView>(Resource.Id.text_view_MaterialCode);
                TextView ItemDes = row.FindViewById<TextView>(Resource.Id.text_view_MaterialDes);
       
                row.Tag = new MaterialListItemViewHolder { ItemCode = ItemCode, ItemDes = ItemDes };
            }
            holder = (MaterialListItemViewHolder)row.Tag;

            holder.ItemCode.Text = materialList[position].Code;
            holder.ItemDes.Text = materialList[position].Name;
          
            return row;
        }
    }

    internal class MaterialList_AdapterViewHolder : Java.Lang.Object
    {
        public MaterialList_AdapterViewHolder()
        {
           
        }
    }

    /// <summary>
    /// Caches the code and name views of one row, stored in the row's Tag.
    /// </summary>
    public class MaterialListItemViewHolder : Java.Lang.Object
    {
        public TextView ItemCode { get; set; }
        public TextView ItemDes { get; set; }
    }



}
