/*
 * Binds a list of scheme entries to rows that show code, name and discount, plus three check boxes
 * whose taps go back to the caller through the schemelistInterface it was given. GetView caches
 * each row's views in a holder kept in the row's Tag and resets every widget from the list item on
 * each bind. It attaches click handlers once per inflated row, and those handlers find their item
 * through the holder's Position. The list and the callback are shared between binding and later
 * taps, and the adapter never changes the list itself.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;
using MelvoBex.Models;
using System;
using Android.Content;

namespace MelvoBex.Adapters
{
    class SalesOrder_Scheme_listAdapter : BaseAdapter<CustomEntity111>
    {
        /// <summary>
        /// Kept as the caller's own list reference. Both binding and the tap handlers index into
        /// it, so a tap reads whatever the list holds at that moment.
        /// </summary>
        List<CustomEntity111> schemeList;
        /// <summary>
        /// Receives each check box tap as the scheme code plus the new state. It is not checked for
        /// null here, so a null callback only fails at the first tap.
        /// </summary>
        schemelistInterface callback;
        public SalesOrder_Scheme_listAdapter(List<CustomEntity111> schemeList, schemelistInterface callback)
        {
            this.schemeList = schemeList;
            this.callback = callback;

        }

        public override CustomEntity111 this[int position]
        {
            get { return schemeList[position]; }
        }
        public override int Count
        {
            get { return schemeList.Count ; }

        }

        /// <summary>
        /// The row id is just the position, so an id does not follow its item when the list is
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            if (row == null)
            {

                row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Sales_Order_Scheme_list, parent, false);

                TextView itemCode = row.FindViewById<TextView>(Resource.Id.schemeCode);
                TextView itemDescription = row.FindViewById<TextView>(Resource.Id.schemeName);
                CheckBox isFoc = row.FindViewById<CheckBox>(Resource.Id.isFoc);
                CheckBox isApplied = row.FindViewById<CheckBox>(Resource.Id.isApplied);
                TextView discount = row.FindViewById<TextView>(Resource.Id.discount);


                CheckBox select = row.FindViewById<CheckBox>(Resource.Id.select);

                // Caches the looked-up views in the row's Tag, so a recycled row can be rebound
                // without more FindViewById calls.
                row.Tag = new SalesOrderSchemeViewHolder
                {
                    SchemeCode = itemCode,
                    SchemeName = itemDescription,
                    IsFOC = isFoc,
                    IsApplied = isApplied,
                    Discount = discount,
                    Select = select
                };
            }
            SalesOrderSchemeViewHolder holder = (SalesOrderSchemeViewHolder)row.Tag;
            // Set on every bind, before the early return for recycled rows. The click handlers
            // were attached when the row was first inflated and find their item only through this
            // value.
            holder.Position = position;
            holder.SchemeCode.Text = schemeList[position].SchemeCode;
            holder.SchemeName.Text = schemeList[position].SchemeName;

            #region edit screen
            // Each check box is set both ways on every bind. A recycled row still shows the
            // previous item's state, so skipping the false branch would leave stale ticks.
            if (schemeList[position].IsFOC)
            {
                holder.IsFOC.Checked = true;
            }
            else
            {
                holder.IsFOC.Checked = false;
            }
            if (schemeList[position].IsApplied)
            {
                holder.IsApplied.Checked = true;
            }
            else
            {
                holder.IsApplied.Checked = false;
            }
            holder.Discount.Text = Convert.ToString(schemeList[position].Discount);
            // Select passes through Convert.ToBoolean, so a value it cannot convert throws here
            // and the row is not bound.
            if (Convert.ToBoolean(schemeList[position].Select))
            {
                holder.Select.Checked = true;
            }
            else
            {
                holder.Select.Checked = false;
            }
            #endregion


            // Click, not CheckedChange, is used, so setting Checked above while binding does not
            // call back. The handlers are added only to a newly inflated row; a recycled row
            // already has them, and they read the position the row was bound to last.
            if (convertView != null)
            {
                return row;
            }
            holder.IsFOC.Click += (c, e) =>
            {

                if (holder.IsFOC.Checked)
                {
                    // When Click fires, the check box has already toggled, so Checked is the state
                    // the user just chose. The callback gets the scheme code and that state.
                    callback.getIsFOCID(schemeList[holder.Position].SchemeCode,true);

                }
                else
                {
                    callback.getIsFOCID(schemeList[holder.Position].SchemeCode,false);
                }


            };
            holder.IsApplied.Click += (c, e) =>
            {
                if (holder.IsApplied.Checked)
                {
                    callback.getIsAppliedID(schemeList[holder.Position].SchemeCode,true);

                }
                else
                {
                    callback.getIsAppliedID(schemeList[holder.Position].SchemeCode,false);
                }
            };
            holder.Select.Click += (c, e) =>
            {
                if (holder.Select.Checked)
                {
                    // Unlike the other two callbacks, this one also carries the item's GUID.
                    callback.getIsSelect(schemeList[holder.Position].SchemeCode,true,schemeList[holder.Position].GUID);

                }
                else
                {
                    callback.getIsSelect(schemeList[holder.Position].SchemeCode,false,schemeList[holder.Position].GUID);

                }

            };





            return row;

        }

    }
    class SalesOrder_Scheme_listAdapterViewHolder : Java.Lang.Object
    {
    }
    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag. Position is its only member
    /// that is not a view.
    /// </summary>
    public class SalesOrderSchemeViewHolder : Java.Lang.Object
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
