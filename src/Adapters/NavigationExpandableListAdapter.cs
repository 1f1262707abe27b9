/*
 * Feeds an expandable list from a dictionary that maps each heading text to its menu entries. The
 * constructor captures the heading order once, and every count and lookup goes from a group
 * position through that captured list back into the dictionary. GetGroup and GetChild return null,
 * so callers read data through GetGroupName and GetMenuItem instead. Row views are reused when the
 * list passes one back, otherwise inflated from nav_group or nav_item.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;

namespace MelvoBex.Adapters
{
    /// <summary>
    /// Home menu: one group a heading, its entries below it, in the order they are given.
    /// </summary>
    public class NavigationExpandableListAdapter : BaseExpandableListAdapter
    {
        readonly Context context;
        readonly List<string> groups;
        readonly Dictionary<string, List<ExpandedMneuModel>> items;

        public NavigationExpandableListAdapter(Context context, Dictionary<string, List<ExpandedMneuModel>> items)
        {
            this.context = context;
            this.items = items;
            // A snapshot in the order the dictionary enumerates its keys: a key added later is
            // never counted by GroupCount, and a key removed later makes GetChildrenCount and
            // GetMenuItem throw KeyNotFoundException for that position.
            groups = items.Keys.ToList();
        }

        public override int GroupCount => groups.Count;
        /// <summary>
        /// Ids are plain positions, so they do not survive a change in the order or number of
        /// entries.
        /// </summary>
        public override bool HasStableIds => false;
        public override int GetChildrenCount(int groupPosition) => items[groups[groupPosition]].Count;
        /// <summary>
        /// No Java object is exposed for a group or child; GetGroupName and GetMenuItem give the
        /// same data typed.
        /// </summary>
        public override Java.Lang.Object GetGroup(int groupPosition) => null;
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) => null;
        public override long GetGroupId(int groupPosition) => groupPosition;
        public override long GetChildId(int groupPosition, int childPosition) => childPosition;
        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;

        public string GetGroupName(int groupPosition) => groups[groupPosition];
        public ExpandedMneuModel GetMenuItem(int groupPosition, int childPosition) => items[groups[groupPosition]][childPosition];

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // attachToRoot is false because the list adds the returned view to its parent itself;
            // a reused convertView only has its title text overwritten.
            var view = convertView ?? LayoutInflater.From(context).Inflate(Resource.Layout.nav_group, parent, false);
            view.FindViewById<TextView>(Resource.Id.navGroupTitle).Text = groups[groupPosition];
            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(Resource.Layout.nav_item, parent, false);
            view.FindViewById<TextView>(Resource.Id.navItemTitle).Text = GetMenuItem(groupPosition, childPosition).Name;
            return view;
        }
    }
}
