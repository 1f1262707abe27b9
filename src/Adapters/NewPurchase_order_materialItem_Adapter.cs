/*
 * Displays PicklistMaterialList entries for a purchase order as rows of item code, unit, quantity,
 * HSN/SAC code and amount, each with a delete icon. The POMaterialInterface callback given at
 * construction decides the icon's behaviour. When a callback is present, the icon is visible and a
 * tap calls deleteListitem with the row's item code and GUID; when it is null, the icon is hidden.
 * Rows are recycled through a cached holder, while the icon's Tag is refreshed on every bind so a
 * tap always refers to the entry the row currently shows.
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
    class NewPurchase_order_materialItem_Adapter : BaseAdapter<PicklistMaterialList>
    {
        /// <summary>
        /// Held by reference. The delete handler indexes this same list when tapped, using the
        /// position stored in the icon's Tag.
        /// </summary>
        List<PicklistMaterialList> materilItemsList;
        /// <summary>
        /// May be null. It is fixed at construction, so the visibility chosen when a row is
        /// inflated stays right after the row is recycled.
        /// </summary>
        POMaterialInterface callback;
        public NewPurchase_order_materialItem_Adapter(List<PicklistMaterialList> materilItemsList, POMaterialInterface callback)
        {
            this.materilItemsList = materilItemsList;
            this.callback = callback;
        }

        public override PicklistMaterialList this[int position]
        {
            get { return materilItemsList[position]; }
        }

        public override int Count
        {
            get { return materilItemsList.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            PurchaseOrderListMaterialViewHolder holder;
            if (row == null)
            {

                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.New_Purchase_order_item_list, parent, false);


                var Material = row.FindViewById<TextView>(Resource.Id.text_view_Material);
                var UOM = row.FindViewById<TextView>(Resource.Id.text_view_UOM);
                var HSNCode = row.FindViewById<TextView>(Resource.Id.text_view_HSNCode);
                var QTY = row.FindViewById<TextView>(Resource.Id.text_view_QTY);
                var Amount = row.FindViewById<TextView>(Resource.Id.text_view_Amount);
                // The icon is not kept in the holder, so the bind code finds it again by id in
                // order to refresh its Tag.
                var deleteMaterial=row.FindViewById<ImageView>(Resource.Id.image_view_delete);
                row.Tag = new PurchaseOrderListMaterialViewHolder { Material = Material, Amount= Amount, UOM = UOM, HSNCode = HSNCode, QTY = QTY };

                if (callback != null)
                {
                    deleteMaterial.Visibility = ViewStates.Visible;                  
                }
                else
                {
                    deleteMaterial.Visibility = ViewStates.Gone;
                }

                // The handler is attached once per inflated row, not on each bind, so recycled
                // rows do not stack handlers. It reads the position from the icon's Tag, set on
                // every bind. When callback is null the icon is Gone and cannot be tapped, so this
                // never runs.
                deleteMaterial.Click += (c,e)=> 
                {
                    // The position is read at tap time, not when the handler is attached, so a
                    // recycled row acts on the entry it currently shows. The unboxing cast relies
                    // on the int stored during bind.
                    int itemPosition = (int)deleteMaterial.Tag;
                    // The adapter changes nothing itself; it hands the item code and GUID to the
                    // callback.
                    callback.deleteListitem(materilItemsList[itemPosition].ItemCode, materilItemsList[itemPosition].GUID);
                };
            }
                // This runs on every bind, before the row can be tapped. Without it, a reused
                // row's icon would still carry its previous position and act on the wrong entry.
                row.FindViewById<ImageView>(Resource.Id.image_view_delete).Tag = position;
                holder = (PurchaseOrderListMaterialViewHolder)row.Tag;
                holder.Material.Text = materilItemsList[position].ItemCode;
                holder.UOM.Text = materilItemsList[position].UomName;
                // Quantity and amount are shown as stored strings, with no formatting.
                holder.QTY.Text = materilItemsList[position].Qty;
                holder.HSNCode.Text = materilItemsList[position].HSNSACCode;
                holder.Amount.Text = materilItemsList[position].TotalAmount;
            
            return row;

        }
    }

    internal class NewPurchase_order_materialItem_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Caches the five text views of one row; the delete icon is looked up separately.
    /// </summary>
    public class PurchaseOrderListMaterialViewHolder : Java.Lang.Object
    {
        public TextView Material { get; set; }
        public TextView Amount { get; set; }
        public TextView QTY { get; set; }
        public TextView UOM { get; set; }
        public TextView HSNCode { get; set; }
    }
}
