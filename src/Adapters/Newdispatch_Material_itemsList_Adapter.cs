/*
 * Shows DispatchEntityDataMap entries as rows of item name, base code and unit, starting from the
 * second entry of the list. Each entry carries a list of name/value properties. GetView scans the
 * shown entry's Properties and copies the values of three names into the row's cached views. Count
 * and GetView both apply the same one-entry offset, so a change to either must be matched in the
 * other.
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
    class Newdispatch_Material_itemsList_Adapter : BaseAdapter<DispatchEntityDataMap>
    {
        /// <summary>
        /// Held by reference; entry 0 is read by no row.
        /// </summary>
        List<DispatchEntityDataMap> dispatchEntityDataMap;

        public Newdispatch_Material_itemsList_Adapter(List<DispatchEntityDataMap> dispatchEntityDataMap)
        {
            this.dispatchEntityDataMap = dispatchEntityDataMap;

        }

        /// <summary>
        /// The indexer has no offset, so this[0] returns entry 0 while row 0 on screen shows entry
        /// 1.
        /// </summary>
        public override DispatchEntityDataMap this[int position]
        {
            get { return dispatchEntityDataMap[position]; }
        }

        public override int Count
        {
            // With four entries this gives 3 rows, bound from entries 1, 2 and 3.
            get { return dispatchEntityDataMap.Count - 1; }
        }

        public override long GetItemId(int position)
        {
            // Ids are row positions, one less than the index of the entry shown.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
           
            DispatchListMaterialViewHolder holder;
            // Only a new row is inflated and has its three views cached; recycled rows reuse them.
            if (row == null)
            {
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CustomPurchase_Dispatch_PickListItems, parent, false);

                TextView Material = row.FindViewById<TextView>(Resource.Id.text_view_Material);
                TextView BaseCode = row.FindViewById<TextView>(Resource.Id.text_view_BaseCode);
                var UOM = row.FindViewById<TextView>(Resource.Id.text_view_UOM);

                // The holder keeps the three text views so the property scan below can write to
                // them directly.
                row.Tag = new DispatchListMaterialViewHolder { Material = Material, BaseCode = BaseCode, UOM = UOM };
            }
            holder = (DispatchListMaterialViewHolder)row.Tag;

            // Entry 0 is the document itself, so row n shows entry n + 1. Names are compared exactly
            // and case-sensitively. If a name appears twice the later value wins, and a label whose
            // property is absent keeps whatever text the row already had.
            foreach (var item in dispatchEntityDataMap[position + 1].Properties)
            {
                if (item.PropertyName == "ItemName")
                {
                    holder.Material.Text = item.PropertyValue;
                }
                if (item.PropertyName == "BaseItemCode")
                {
                    holder.BaseCode.Text = item.PropertyValue;
                }
                if (item.PropertyName == "UomName")
                {
                    holder.UOM.Text = item.PropertyValue;
                }
            }
          

            return row;
        }
    }

    internal class Newdispatch_Material_itemsList_AdapterViewHolder : Java.Lang.Object
    {
    }
    public class DispatchListMaterialViewHolder : Java.Lang.Object
    {
        /// <summary>
        /// Caches one row's three text views, stored in View.Tag.
        /// </summary>
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
    }
}
