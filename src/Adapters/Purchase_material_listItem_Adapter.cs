/*
 * Lists the material lines (PicklistMaterialList) of a purchase return in rows of
 * cardview_purchase_returnitem_material, showing item code, description and unit. GetView inflates
 * a row only when none is recycled and caches the three text views in a
 * PurchaseReturnMaterialViewHolder on the Tag. It rebinds them from the list on every call. Rows
 * have no click handling here.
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
    class Purchase_material_listItem_Adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// The caller's own list, so Count and the rows follow it.
        /// </summary>
        List<PicklistMaterialList> materialLists;

        public Purchase_material_listItem_Adapter(List<PicklistMaterialList> materialLists)
        {
            this.materialLists = materialLists;
        }

        public override PicklistMaterialList this[int position]
        {
            get { return materialLists[position]; }
        }

        public override int Count => materialLists.Count;

        /// <summary>
        /// The position is the row id.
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_purchase_returnitem_material, parent, false);

                var MaterialCode = view.FindViewById<TextView>(Resource.Id.txtMaterialCodeq);

                var MaterialName = view.FindViewById<TextView>(Resource.Id.txtMaterialNameq);

                var UOM = view.FindViewById<TextView>(Resource.Id.txtViewType);



                // Material holds the code view and MaterialDes holds the name view.
                view.Tag = new PurchaseReturnMaterialViewHolder()
                {
                    Material = MaterialCode,
                    UOM = UOM,
                    MaterialDes = MaterialName
                };

            }

            var holder = (PurchaseReturnMaterialViewHolder)view.Tag;

            // All three fields are rewritten on every call, so a reused row shows only the current
            // line.
            holder.Material.Text = materialLists[position].ItemCode;
            holder.MaterialDes.Text = materialLists[position].ItemDescription;
            holder.UOM.Text = materialLists[position].UomName;


            return view;
        }
    }

    class Purchase_material_listItem_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Cached views of one material row.
    /// </summary>
    public class PurchaseReturnMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView MaterialDes { get; set; }

        public TextView ApprovedQty { get; set; }
        public TextView Remarks { get; set; }
        public TextView Qty { get; set; }
        public TextView UOM { get; set; }


    }
}
