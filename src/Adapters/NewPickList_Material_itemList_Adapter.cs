/*
 * Displays PicklistMaterialList entries as pick-list rows of item code, base item code, unit name
 * and quantity. A row layout is inflated, and its four text views are cached in a
 * PickListMaterialViewHolder, only when the list offers no recycled row. Every bind reads the
 * holder from the row's Tag and overwrites all four views from the entry at that position.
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
    class NewPickList_Material_itemList_Adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// Held by reference, so the list's current contents decide both Count and what each row
        /// shows.
        /// </summary>
        List<PicklistMaterialList> materialLists;
        public NewPickList_Material_itemList_Adapter(List<PicklistMaterialList> materialLists)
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
            // Ids are positions, not record keys.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;            

            PickListMaterialViewHolder holder;
            // Inflation and FindViewById run only for new rows; recycled rows reuse the cached
            // views.
            if (row == null)
            {
              
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.New_Picklist_Material_ItemsList, parent, false);

               var Material = row.FindViewById<TextView>(Resource.Id.text_view_Material); 
               var BaseCode = row.FindViewById<TextView>(Resource.Id.text_view_BaseCode);
               var UOM = row.FindViewById<TextView>(Resource.Id.text_view_UOM);
               var PickedQTY = row.FindViewById<TextView>(Resource.Id.text_view_PickedQTY);
                row.Tag = new PickListMaterialViewHolder { Material = Material, BaseCode = BaseCode, UOM = UOM, PickedQTY= PickedQTY };
            }
            holder = (PickListMaterialViewHolder)row.Tag;
            // All four views are rewritten on each bind, so a reused row carries none of its
            // earlier entry's text.
            holder.Material.Text = materialLists[position].ItemCode;
            holder.BaseCode.Text = materialLists[position].BaseItemCode;
            holder.UOM.Text = materialLists[position].UomName;
            // The picked-quantity view shows the entry's Qty string as stored.
            holder.PickedQTY.Text = materialLists[position].Qty;


            return row;

        }
    }

    internal class NewPickList_Material_itemList_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Caches one row's four text views in View.Tag.
    /// </summary>
    public class PickListMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
        public TextView PickedQTY { get; set; }
    }
}
