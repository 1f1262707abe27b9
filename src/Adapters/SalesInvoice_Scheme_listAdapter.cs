/*
 * Shows the schemes (CustomEntity111) that can apply to a sales invoice. Each row has a code, a
 * name, a discount and three check boxes for FOC, applied and selected. GetView inflates a row
 * only when no recycled view is supplied and caches its views in a SalesInvoiceSchemeViewHolder on
 * the Tag. On each call it records the bound position in the holder and sets the texts and check
 * states from the list. Click handlers are attached once per inflated row and report each toggle
 * to the schemelistforInvoiceInterface callback with the scheme code; Select also sends the GUID.
 * The adapter itself never changes the list when a box is clicked.
 */
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using Java.Lang;
using System.Collections.Generic;





namespace MelvoBex.Adapters
{
    class SalesInvoice_Scheme_listAdapter : BaseAdapter<CustomEntity111>
    {
        List<CustomEntity111> schemeList;

        /// <summary>
        /// Gets every check-box change made in a row.
        /// </summary>
        schemelistforInvoiceInterface callback;

        public SalesInvoice_Scheme_listAdapter(List<CustomEntity111> schemeList, schemelistforInvoiceInterface callback)
        {
            this.schemeList = schemeList;

            this.callback = callback;
        }

        public override CustomEntity111 this[int position]
        {
            get { return schemeList[position]; }
        }

        public override int Count => schemeList.Count;

        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scheme_itemlayout, parent, false);


                var SchemeCode = view.FindViewById<TextView>(Resource.Id.txtschemecode);
                var SchemeName = view.FindViewById<TextView>(Resource.Id.txtschemename);
                var IsFOC = view.FindViewById<CheckBox>(Resource.Id.checkBoxisFOC);
                var IsApplied = view.FindViewById<CheckBox>(Resource.Id.checkBoxisApplied);
                var Discount = view.FindViewById<TextView>(Resource.Id.txtdiscount);
                var Select = view.FindViewById<CheckBox>(Resource.Id.checkBoxselectSalesinvoice);


                view.Tag = new SalesInvoiceSchemeViewHolder()
                {
                    SchemeCode = SchemeCode,
                    SchemeName = SchemeName,
                    IsFOC = IsFOC,
                    IsApplied = IsApplied,
                    Discount = Discount,
                    Select = Select

                };

            }

            var holder = (SalesInvoiceSchemeViewHolder)view.Tag;
            // Stored before anything else, so the click handlers, which are bound only once, act
            // on the scheme this row shows now.
            holder.Position = position;

            holder.SchemeCode.Text = schemeList[position].SchemeCode;
            holder.SchemeName.Text = schemeList[position].SchemeName;

            // Setting Checked in code does not raise Click, so restoring the states here never
            // calls the callback.
            if (schemeList[position].IsFOC == true)
            {
                holder.IsFOC.Checked = true;

            }
            else
            {
                holder.IsFOC.Checked = false;

            }

            if (schemeList[position].IsApplied == true)
            {
                holder.IsApplied.Checked = true;

            }
            else
            {
                holder.IsApplied.Checked = false;

            }

            // The discount is shown as Convert.ToString gives it, with no rounding applied here.
            holder.Discount.Text = System.Convert.ToString(schemeList[position].Discount);


            // Select is read through Convert.ToBoolean, so a null value leaves the box unchecked.
            if (System.Convert.ToBoolean(schemeList[position].Select) == true)
            {
                holder.Select.Checked = true;

            }
            else
            {
                holder.Select.Checked = false;

            }

            // These handlers are added only when the row is inflated: a recycled row already has
            // them, and they read the position the row was bound to last.
            if (convertView != null)
            {
                return view;
            }
            holder.IsFOC.Click += delegate
            {
                // By the time Click fires, the box has already toggled, so Checked holds the new
                // state and is passed on as it is.
                if (holder.IsFOC.Checked)
                {
                    callback.getIsFOCID(schemeList[holder.Position].SchemeCode, true);
                }

                else
                {
                    callback.getIsFOCID(schemeList[holder.Position].SchemeCode, false);
                }

            };

            holder.IsApplied.Click += delegate
            {
                if (holder.IsApplied.Checked)
                {
                    callback.getIsAppliedID(schemeList[holder.Position].SchemeCode, true);
                }

                else
                {
                    callback.getIsAppliedID(schemeList[holder.Position].SchemeCode, false);
                }


            };


            holder.Select.Click += delegate
            {

                if (holder.Select.Checked)
                {
                    // Select also passes the scheme's GUID, which the other two callbacks do not
                    // receive.
                    callback.getIsSelectID(schemeList[holder.Position].SchemeCode, true, schemeList[holder.Position].GUID);
                }

                else
                {

                    callback.getIsSelectID(schemeList[holder.Position].SchemeCode, false, schemeList[holder.Position].GUID);
                }

            };

            return view;
        }


    }

    class SalesInvoice_Scheme_listAdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Position is the list index this row was last bound to; the other members are the row's
    /// views.
    /// </summary>
    public class SalesInvoiceSchemeViewHolder : Java.Lang.Object
    {

        public TextView SchemeCode { get; set; }
        public TextView SchemeName { get; set; }
        public CheckBox IsFOC { get; set; }

        public CheckBox IsApplied { get; set; }
        public TextView Discount { get; set; }
        public CheckBox Select { get; set; }
        public int Position { get; set; }

    }
}
