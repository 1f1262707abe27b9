/*
 * A fragment that supplies no view of its own, since OnCreateView returns null; its public click
 * handler opens the PickListItemDetails activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.PickList;
using MelvoBex.Utils;

namespace MelvoBex.Fragments.Pick_List
{
    public class NewPickList_for_Material_itemList_fragment : Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        /// <summary>
        /// Starts PickListItemDetails with an empty intent, so neither the clicked position nor the
        /// row id is passed on.
        /// </summary>
        public void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = new Intent(Activity, typeof(PickListItemDetails));
            StartActivity(intent);
        }
    }
}
