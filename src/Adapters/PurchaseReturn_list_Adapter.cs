/*
 * Shows purchase return documents, each a Table record, in rows of
 * cardview_purchasereturn_listitem. A row is inflated only when no recycled view is given, and its
 * text views are cached in a purchaseReturnViewHolder on the Tag. Each call rewrites all four
 * shown fields from the record at that position.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using Java.Lang;
using System.Collections.Generic;

namespace MelvoBex.Adapters
{
    class PurchaseReturn_list_Adapter : BaseAdapter<Table>
    {
        List<Table> purchaseList;

        public PurchaseReturn_list_Adapter(List<Table> purchaseList)
        {
            this.purchaseList = purchaseList;
        }


        public override Table this[int position]
        {
            get { return purchaseList[position]; }
        }

        public override int Count => purchaseList.Count;

        /// <summary>
        /// The position doubles as the row id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }


        /// <summary>
        /// Reuses convertView when the list view supplies one. Otherwise a row is inflated with
        /// attachToRoot false, so the list view adds the row itself.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_purchasereturn_listitem, parent, false);

                var DocName = view.FindViewById<TextView>(Resource.Id.txtDocName);
                var Operator = view.FindViewById<TextView>(Resource.Id.txtViewOperator);
                var DocDate = view.FindViewById<TextView>(Resource.Id.txtmatcPicklistCustomer);

                var DeliveryPlant = view.FindViewById<TextView>(Resource.Id.deliveryPlantTxtV);

                view.Tag = new purchaseReturnViewHolder()
                {
                    DocName = DocName,
                    Operator = Operator,
                    DocDate = DocDate,
                    DeliveryPlant = DeliveryPlant


                };

            }

            var holder = (purchaseReturnViewHolder)view.Tag;

            holder.DocName.Text = purchaseList[position].DocName;
            holder.DocDate.Text = purchaseList[position].DocDate;
            // The delivery plant column shows the record's ContactName, and the operator column
            // shows its RequestingContactName.
            holder.DeliveryPlant.Text = purchaseList[position].ContactName;
            holder.Operator.Text = purchaseList[position].RequestingContactName;

            return view;
        }
    }


    class PurchaseReturn_list_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Cached views of one purchase return row, set once at inflation.
    /// </summary>
    public class purchaseReturnViewHolder : Java.Lang.Object
    {
        public TextView DocName { get; set; }
        public TextView DeliveryPlant { get; set; }
        public TextView Customer { get; set; }
        public TextView Operator { get; set; }
        public TextView DocDate { get; set; }

    }
}
