/*
 * Builds the navigation menu from the signed-in profile's links and swaps list screens into
 * fragement_holder when a menu item is tapped. The home fragment is shown at once, then
 * GetProfileLinks loads the links. It keeps only links whose view ID has an entry in
 * fragmentsByViewID, sorts them and puts the Home link first. The same links list later maps a
 * tapped item back to its view ID by group and name, so the menu and the list must come from the
 * same load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Login
{
    /// <summary>
    /// Home screen: the signed-in profile's links as a menu; a link opens the list screen of the
    /// list view it names in fragement_holder.
    /// </summary>
    [Activity(Label = "Home")]
    public class HomeActivity : AppCompatActivity
    {
        /// <summary>
        /// The list screen for each list view a profile link can name; links to other views are
        /// left out of the menu. "Home" is the home menu, always the first entry.
        /// </summary>
        static readonly Dictionary<string, Func<Fragment>> fragmentsByViewID = new Dictionary<string, Func<Fragment>>
        {
            ["1000033"] = () => new Fragments.Sales_Order.ListOfSalesOrders_fragment(),
            ["1000009"] = () => new Fragments.Purchase_Order.PurchaseOrder_list(),
            ["1000058"] = () => new Fragments.Pick_List.Picklist_fragment(),
            ["1000049"] = () => new Fragments.Dispatch.Dispatech_fragment(),
            ["1000037"] = () => new Fragments.Sales_Invoice.SalesInvoice_fragment(),
            ["1000043"] = () => new Fragments.Sales_Return.Sales_Return_fragment(),
            ["1000060"] = () => new Fragments.Pick_List.Picklist_Confirmation_fragment(),
            ["1000064"] = () => new Fragments.GRN.GRN_list(),
            ["1000082"] = () => new Fragments.Purchase_Return.PurchaseReturn_list(),
            ["1000028"] = () => new Fragments.Purchase_Return.purchase_return_approval_fragment(),
            ["1010349"] = () => new Fragments.Reports.CNSummary_fargment(),
            ["1010307"] = () => new Fragments.Reports.FVR_Fragment(),
            ["1010348"] = () => new Fragments.Reports.sale_value_chart_fragment(),
            ["1010347"] = () => new Fragments.Reports.sale_count_chart_fragment(),
            ["Home"] = () => new Fragments.HomeFragment(),
        };

        ExpandableListView navList;
        LoadingView progressbar;
        NavigationExpandableListAdapter adapter;
        /// <summary>
        /// Empty until the profile loads. ChildClick looks up tapped items here, so it must hold
        /// exactly the links the menu was built from.
        /// </summary>
        List<EntityActions> links = new List<EntityActions>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Called before GetProfileLinks, which reads the last logged user through
            // ANLoginManager.getInstance().
            ANLoginManager.initialize(this);
            SetContentView(Resource.Layout.activity_home);
            navList = FindViewById<ExpandableListView>(Resource.Id.navList);
            progressbar = FindViewById<LoadingView>(Resource.Id.navLoading);
            navList.ChildClick += (s, e) =>
            {
                var name = adapter.GetMenuItem(e.GroupPosition, e.ChildPosition).Name;
                // Matches on group and name together. If two links share both, First returns the
                // earlier one in sorted order.
                var link = links.First(l => l.Group1 == adapter.GetGroupName(e.GroupPosition) && l.Name == name);
                MainAppclass.ToolbarTitle = name;
                // The key is always present, because links holds only IDs found in
                // fragmentsByViewID, plus Home, whose key is "Home". A new fragment is built on
                // each tap.
                FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, fragmentsByViewID[link.ActionEntityViewID]()).Commit();
            };
            // Shown before the menu loads, so the screen has content while GetProfileLinks waits.
            FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, new Fragments.HomeFragment()).Commit();
            GetProfileLinks();
        }

        /// <summary>
        /// Loads the profile's links and shows them grouped by Group1, ordered by OrderIndex read
        /// as a number.
        /// </summary>
        public async void GetProfileLinks()
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        progressbar.Show();
                        var profile = await new AccountBAL().GetProfileLinks(user.AuthenticationToken, user.ProfileManagerKey);
                        progressbar.Hide();
                        // A failed request, or a reply without Entity or EntityActions, leaves the
                        // menu unchanged and shows an alert.
                        if (profile.IsRequestSuccessful && profile.Entity?.EntityActions != null)
                        {
                            links = profile.Entity.EntityActions
                                .Where(a => a.ActionEntityViewID != null && fragmentsByViewID.ContainsKey(a.ActionEntityViewID))
                                .OrderBy(a => Convert.ToInt32(a.OrderIndex)).ToList();
                            // Inserted after sorting, so Home comes first whatever the indexes
                            // are.
                            links.Insert(0, new EntityActions { Name = "Home", Group1 = "Home", ActionEntityViewID = "Home" });
                            var menu = new Dictionary<string, List<ExpandedMneuModel>>();
                            foreach (var link in links)
                            {
                                // Each link joins its Group1 group in sorted order, so the items
                                // within a group follow OrderIndex.
                                if (!menu.ContainsKey(link.Group1)) menu[link.Group1] = new List<ExpandedMneuModel>();
                                menu[link.Group1].Add(new ExpandedMneuModel { Name = link.Name });
                            }
                            adapter = new NavigationExpandableListAdapter(this, menu);
                            navList.SetAdapter(adapter);
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, "Menu could not be loaded");
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                // Hides the loading view in case the await failed after it was shown.
                progressbar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }
    }
}
