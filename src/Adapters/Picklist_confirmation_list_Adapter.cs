/*
 * Lists pick-list confirmation records (CustomEntity113) in rows of
 * picklist_confirmation_item_layout. GetView inflates a row only when none is recycled and keeps
 * its six text views in a PicklistconfirmationViewHolder on the Tag. It rebinds every view on each
 * call. The document date is cut to its date part, the picklist-created flag is shown as a green
 * Yes or a black No, and the FOC flag is shown as Yes or No.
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
   class Picklist_confirmation_list_Adapter : BaseAdapter<CustomEntity113>
    {
        List<CustomEntity113> picklistConfirmationList;

        /// <summary>
        /// Keeps the caller's list itself, so Count and the rows follow changes made to it.
        /// </summary>
        public Picklist_confirmation_list_Adapter(List<CustomEntity113> picklistConfirmationList)
        {
            this.picklistConfirmationList = picklistConfirmationList;
        }

        public override CustomEntity113 this[int position]
        {
            get { return picklistConfirmationList[position]; }
        }

        public override int Count => picklistConfirmationList.Count;

        /// <summary>
        /// Ids are positions, not record keys.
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.picklist_confirmation_item_layout, parent, false);


                var DocumentName = view.FindViewById<TextView>(Resource.Id.txtmatrlConfrmNo);
                var CustomerName = view.FindViewById<TextView>(Resource.Id.txtmatcPicklistCustomer);
                var DocDate = view.FindViewById<TextView>(Resource.Id.txtmatPicklistDate);
                var Confirmation = view.FindViewById<TextView>(Resource.Id.txtmatcPicklistConfm);
                var SalesOrer = view.FindViewById<TextView>(Resource.Id.txtmatcSalesOrdr);
                var FOC = view.FindViewById<TextView>(Resource.Id.txtmatcPicklistFOC);


                view.Tag = new PicklistconfirmationViewHolder()
                {
                    DocName = DocumentName,
                    CustomerName = CustomerName,

                    DocDate = DocDate,
                    Confirm = Confirmation,
                    SaleOrder = SalesOrer,
                    FOC = FOC,

                };




            }

            var holder = (PicklistconfirmationViewHolder)view.Tag;

            holder.DocName.Text = picklistConfirmationList[position].DocName;
            holder.SaleOrder.Text = picklistConfirmationList[position].SaleOrder;
            holder.CustomerName.Text = picklistConfirmationList[position].CustomerName;
            var docDtae = picklistConfirmationList[position].DocDate;

            // When the date is null, the text is cleared, so a recycled row does not keep the date
            // of an earlier row.
            holder.DocDate.Text = "";
            if (docDtae != null)
            {
                // Only the part before the first 'T' is shown. A value shaped like
                // yyyy-MM-ddTHH:mm:ss shows as yyyy-MM-dd, and a value without 'T' is shown whole.
                string[] Dates = docDtae.Split('T');
                holder.DocDate.Text = Dates[0];
            }




            // Both branches set the colour as well as the text, because a recycled row may still
            // be green from an earlier Yes row.
            if (picklistConfirmationList[position].IsPicklistCreated == true)
            {
                holder.Confirm.Text = "Yes";
                holder.Confirm.SetTextColor(Android.Graphics.Color.Green);
            }
            else
            {
                holder.Confirm.Text = "No";
                holder.Confirm.SetTextColor(Android.Graphics.Color.Black);

            }

            // Any value other than true shows No.
            if (picklistConfirmationList[position].IsFocApplicable == true)
            {
                holder.FOC.Text = "Yes";

            }
            else
            {
                holder.FOC.Text = "No";

            }


            return view;
        }
    }

    class Picklist_confirmation_list_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Caches the six text views of one row so that rebinds skip the lookups.
    /// </summary>
    public class PicklistconfirmationViewHolder : Java.Lang.Object
    {

        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView CustomerName { get; set; }
        public TextView SaleOrder { get; set; }
        public TextView FOC { get; set; }
        public TextView Confirm { get; set; }
    }
}
