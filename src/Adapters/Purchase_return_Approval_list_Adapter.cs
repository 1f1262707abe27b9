/*
 * Lists purchase return approval records (CustomEntity29) in rows of
 * purchase_returnapprovalitem_layout, showing document name, material, supplier invoice number and
 * date. GetView inflates a row only when no recycled view is given and stores its four text views
 * in a PurchaseReturnApprovalViewHolder on the Tag. On each call it rewrites them from the record
 * at that position and cuts the date to the part before 'T'.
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
    class Purchase_return_Approval_list_Adapter : BaseAdapter<CustomEntity29>
    {
        /// <summary>
        /// Holds the caller's list itself, so Count follows changes made to it.
        /// </summary>
        List<CustomEntity29> purchaseReturnApprovalList;

        public Purchase_return_Approval_list_Adapter(List<CustomEntity29> purchaseReturnApprovalList)
        {
            this.purchaseReturnApprovalList = purchaseReturnApprovalList;
        }

        public override CustomEntity29 this[int position]
        {
            get { return purchaseReturnApprovalList[position]; }
        }

        public override int Count => purchaseReturnApprovalList.Count;

        /// <summary>
        /// Row ids are positions.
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
                // Passing parent with attachToRoot false lets the layout params come from the
                // parent, while the list view attaches the row.
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.purchase_returnapprovalitem_layout, parent, false);


                var Material = view.FindViewById<TextView>(Resource.Id.txtmaterialq);
              
                var DocumentName = view.FindViewById<TextView>(Resource.Id.txtDocName);
                var DocDate = view.FindViewById<TextView>(Resource.Id.dateTimeID);
                var SaleInvoice = view.FindViewById<TextView>(Resource.Id.invoceRet);


                view.Tag = new PurchaseReturnApprovalViewHolder()
                {
                    DocName = DocumentName,
                    Material = Material,
                    DocDate = DocDate,
                    SaleInvoice = SaleInvoice


                };

            }

            var holder = (PurchaseReturnApprovalViewHolder)view.Tag;

            // Every field is set on each call, so a recycled row keeps nothing from before.
            holder.DocName.Text = purchaseReturnApprovalList[position].DocName;
            holder.Material.Text = purchaseReturnApprovalList[position].Material;
            holder.SaleInvoice.Text = purchaseReturnApprovalList[position].SupplierInvoiceNo;
            // A null date clears the previous text in a recycled row. Otherwise only the part
            // before 'T' is shown.
            var docDtae = purchaseReturnApprovalList[position].DocDate;
            holder.DocDate.Text = "";

            if (docDtae != null)
            {
                // For example, a value shaped like yyyy-MM-ddTHH:mm:ss gives yyyy-MM-dd; a value
                // with no 'T' stays whole.
                string[] Dates = docDtae.Split('T');
                holder.DocDate.Text = Dates[0];
            }


            return view;
        }
    }

    class Purchase_return_Approval_list_AdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// The four cached text views of one approval row.
    /// </summary>
    public class PurchaseReturnApprovalViewHolder : Java.Lang.Object
    {

        public TextView DocName { get; set; }
        public TextView DocDate { get; set; }
        public TextView SaleInvoice { get; set; }
        public TextView Material { get; set; }
    }
}
