/*
 * Lists picklist materials, one row per PicklistMaterialList entry, showing item code, base item
 * code, unit name and quantity. GetView inflates the ListitemMaterial layout once per new row and
 * keeps its four text views in a holder in the row's Tag. It rebinds them from the list on every
 * call, and the adapter is display only.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{



    class ViewEdit_picklist_material_listitems : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// A shared reference to the caller's list. The indexer, Count and GetView all read it
        /// directly.
        /// </summary>
        List<PicklistMaterialList> materiallistObject;
        public ViewEdit_picklist_material_listitems(List<PicklistMaterialList> materiallistObject)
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
                // Inflated with attachToRoot set to false, so the list view adds the row to the
                // parent rather than the inflater.
                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListitemMaterial, parent, false);
                TextView itemCode = row.FindViewById<TextView>(Resource.Id.material);
                TextView itemDescription = row.FindViewById<TextView>(Resource.Id.basecode);
                TextView uomObj = row.FindViewById<TextView>(Resource.Id.uom);
                TextView statusobj = row.FindViewById<TextView>(Resource.Id.pickedby);

                row.Tag = new ListitemMaterialViewHolder
                {
                    Material = itemCode,
                    BaseCode = itemDescription,
                    UOM = uomObj,
                    Pickedby = statusobj
                };
            }

            ListitemMaterialViewHolder holder = (ListitemMaterialViewHolder)row.Tag;
            holder.Material.Text = materiallistObject[position].ItemCode;
            holder.BaseCode.Text = materiallistObject[position].BaseItemCode;
            holder.UOM.Text = materiallistObject[position].UomName;
            // The view cached as Pickedby (id pickedby) shows the item's Qty, which is a string on
            // the model since it is assigned straight to Text.
            holder.Pickedby.Text = materiallistObject[position].Qty;
            return row;

        }

    }
    class ViewEdit_picklist_material_listitemsViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Derives from Java.Lang.Object so the holder can be stored in View.Tag.
    /// </summary>
    public class ListitemMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView BaseCode { get; set; }
        public TextView UOM { get; set; }
        public TextView Pickedby { get; set; }
    }

}
