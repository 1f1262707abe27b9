/*
 * Shows the signed-in user's sales orders as a list, with search and page-by-page loading. When
 * the view is created it installs a custom action bar, wires the search, row-click, new-order and
 * load-more handlers, and then fetches the first page. Every fetch reads the last logged user from
 * ANLoginManager and calls SalesOrderBAL. Each returned row has its DocDate cut at 'T' and is
 * stored in tableObject, which backs a new SalesOrderListAdapter and which row clicks index by row
 * id. The first load and searches replace tableObject, while Load More raises currentPageNo and
 * appends to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Activities.SalesOrder;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoBex.Fragments.Sales_Order
{
    public class ListOfSalesOrders_fragment : Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        /// <summary>
        /// Rows behind the current adapter; row clicks index into it, so it must stay in step with
        /// the adapter passed to the list view.
        /// </summary>
        List<Table> tableObject = new List<Table>();
        LoadingView progressbar;
        /// <summary>
        /// Page index sent to GetSalesOrderList; it starts at 0, so the first Load More asks for
        /// page 1.
        /// </summary>
        int currentPageNo;
        /// <summary>
        /// Row count taken in the Load More click handler before the new page is appended; the
        /// appended list then scrolls to this position.
        /// </summary>
        int maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Views are looked up before GetSalesOrderList runs because it uses them. The host
        /// activity must be an AppCompatActivity, or the action bar cast throws an
        /// InvalidCastException.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Sales_Order_Create, container, false);

            listViewobject = view.FindViewById<ListView>(Resource.Id.list);
            progressbar = view.FindViewById<LoadingView>(Resource.Id.process_bar_holder);

            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.newSalesDockIcon);
            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.searchView);
            // Each edit of the search box can start a new search request, so several replies can
            // be in flight at once.
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon.Click += delegate
            {
                Intent intent = new Intent(Activity, typeof(AddNewSalesOrder));
                StartActivity(intent);
            };



            listViewobject.ItemClick += listviewObject_Itemclicked;
            btnLoadMore = view.FindViewById<Button>(Resource.Id.btnLoadMore);
            btnLoadMore.Click += btnLoadMore_Click;

            // Starts the first page load; the method is async void, so the view is returned before
            // the reply arrives.
            GetSalesOrderList();

            return view;

        }
        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Only non-empty text starts a search; clearing the box leaves the last result on
            // screen.
            if (e.Editable.Length() > 0)
            {
                GetSalesListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());

            }
        }

        public void listviewObject_Itemclicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The clicked row's id is used as an index into tableObject. Each of the three reads
            // converts it again and calls ElementAt on the list.
            string SOListID = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).ID);
            // The order's ID, FenbelixStatusName and StatusName are passed to the detail screen
            // under the keys it reads: "SOListID", "statusName" and "docStatus".
            string statusName = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).FenbelixStatusName);

            string docStatus = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).StatusName);



            Intent intent = new Intent(Activity, typeof(MelvoBex.Activities.Sales_Order.ViewNewSalesOrder));
            intent.PutExtra("SOListID", SOListID);
            intent.PutExtra("statusName", statusName);
            intent.PutExtra("docStatus", docStatus);
            StartActivity(intent);
        }
        // Action Bar
        public View GetCustomActionBarView()
        {
            // Builds the bar from Home_Layout with no parent, sets the title, and attaches the
            // back and logout handlers.
            LayoutInflater mInflater = LayoutInflater.From(Activity);
            var view = mInflater.Inflate(Resource.Layout.Home_Layout, null);

            TextView textViewDescription = view.FindViewById<TextView>(Resource.Id.fragment_header);

            ImageView imageViewBackArrow = view.FindViewById<ImageView>(Resource.Id.back_arrow);
            ImageView imageViewLogoutIcon = view.FindViewById<ImageView>(Resource.Id.logout);

            textViewDescription.Text = "Sales Order";



            imageViewBackArrow.Visibility = Android.Views.ViewStates.Visible;
            // The back arrow starts HomeActivity rather than finishing this screen.
            imageViewBackArrow.Click += delegate
            {
                Intent intent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(intent);
            };

            imageViewLogoutIcon.Click += delegate
            {
                // Asks for confirmation first; only OK calls SuccessfullLogout, and Cancel closes
                // the dialog.
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Context);
                Android.App.AlertDialog alert = builder.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (c, ev) =>
                {
                    // Ok button click task  
                    SuccessfullLogout();
                });
                alert.SetButton2("Cancel", (c, ev) =>
                {
                    // Cancel button click task  
                    return;
                });

                alert.Show();

            };
            return view;
        }
        /// <summary>
        /// Shows only rows that match searchKeyWord. No request is sent and no message is shown
        /// when no user is logged in.
        /// </summary>
        public async void GetSalesListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                bool networkStatus = Utility.IsNetworkAvailable(Activity);

                if (networkStatus)
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    if (userInfo != null)
                    {
                        progressbar.Show();

                        // The keyword, token, profile key and default company of the last logged
                        // user go to the search call.
                        SalesOrderList orderList = await new SalesOrderBAL().GetOrderListBasedOnSearchKey(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, searchKeyWord, userInfo.DefaultCompanyID);


                        if (orderList.IsRequestSuccessful)
                        {
                            // An empty search result empties the list; a reply to a search text
                            // that has since changed is not shown.
                            if (searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                            {
                                tableObject = new List<Table>();
                                foreach (Table item in orderList.Data.Table)
                                {
                                    // Keeps the text before the first 'T'; a DocDate without 'T'
                                    // stays whole.
                                    var dateTime = item.DocDate.Split('T');
                                    item.DocDate = dateTime[0];
                                    tableObject.Add(item);


                                }
                                // A new adapter over the new list replaces the old one, so the row
                                // indexes used by clicks match what is shown.
                                listViewobject.Adapter = new SalesOrderListAdapter(tableObject);

                            }


                        }
                        // On an exception the catch hides the progress bar.
                        progressbar.Hide();
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }

            }
            catch (Exception e)
            {
                progressbar.Hide();
                Utility.ShowToasts(e.Message, Activity);
            }
        }
        /// <summary>
        /// Loads page currentPageNo into a new list. While it waits, the new-order icon and the
        /// search box are hidden.
        /// </summary>
        public async void GetSalesOrderList()
        {
            try
            {
                bool networkStatus = Utility.IsNetworkAvailable(Activity);

                if (networkStatus)
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    if (userInfo != null)
                    {
                        progressbar.Show();
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        AutoCompleteTextViewSearch.Visibility = ViewStates.Gone;
                        // The page is currentPageNo, which is 0 when this runs from OnCreateView.
                        SalesOrderList orderList = await new SalesOrderBAL().GetSalesOrderList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID, currentPageNo);


                        if (orderList.IsRequestSuccessful)
                        {
                            // An empty first page leaves the old adapter and keeps the search box
                            // hidden.
                            if (orderList.Data.Table.Count > 0)
                            {
                                tableObject = new List<Table>();
                                foreach (Table item in orderList.Data.Table)
                                {
                                    var dateTime = item.DocDate.Split('T');
                                    item.DocDate = dateTime[0];
                                    tableObject.Add(item);


                                }
                                listViewobject.Adapter = new SalesOrderListAdapter(tableObject);
                                // Search is shown only once the first page has rows.
                                AutoCompleteTextViewSearch.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                    // This runs whenever the network is up, even without a logged user, so the
                    // icon hidden above comes back.
                    progressbar.Hide();
                    imageViewNewSalesIcon.Visibility = ViewStates.Visible;

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }

            }
            catch (Exception e)
            {
                progressbar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts(e.Message, Context);
            }
        }

        /// <summary>
        /// Fetches the next page and appends it to tableObject. All of the work runs on the UI
        /// thread through RunOnUiThread; Task.Run only queues it from a background thread.
        /// </summary>
        public void btnLoadMore_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                // Because this is posted from a background thread, it runs after this click
                // handler returns, so maxPosition is already set when it runs.
                Activity.RunOnUiThread(async () =>
                {
                    progressbar.Show();
                    // The page number is raised before the request. Example: after the first load
                    // it is 0, so the first click requests page 1.
                    currentPageNo += 1;
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    SalesOrderList orderList = await new SalesOrderBAL().GetSalesOrderList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID, currentPageNo);

                    if (orderList.Data != null)
                    {
                        foreach (Table item in orderList.Data.Table)
                        {
                            var dateTime = item.DocDate.Split('T');
                            item.DocDate = dateTime[0];
                            tableObject.Add(item);


                        }

                        // The adapter is rebuilt over the whole list, old rows followed by new
                        // ones.
                        listViewobject.Adapter = new SalesOrderListAdapter(tableObject);


                        // The last call wins: with 50 rows before the click, maxPosition is 50,
                        // and the list lands on row 50, the first row of the new page.
                        int currentPosition = listViewobject.FirstVisiblePosition;
                        listViewobject.SetSelectionFromTop(currentPosition, 0);
                        listViewobject.SetSelection(maxPosition);

                        // A page with fewer than 50 rows hides the button; a page with 50 or more
                        // keeps it shown.
                        if (orderList.Data.Table.Count < 50)
                        {
                            btnLoadMore.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            btnLoadMore.Visibility = ViewStates.Visible;

                        }

                    }
                    progressbar.Hide();

                });
            });
            // Reads the adapter count before the new page is appended.
            maxPosition = listViewobject.Count;

        }
        /// <summary>
        /// Logs out through AccountBAL with the last logged user's token and profile key. Only a
        /// successful reply leaves the screen; otherwise nothing changes.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                bool networkStatus = Utility.IsNetworkAvailable(Context);

                if (networkStatus)
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    if (userInfo != null)
                    {


                        UserInfo loggedOut = await new AccountBAL().GetSuccessfullLogout(userInfo.AuthenticationToken, userInfo.ProfileManagerKey);



                        if (loggedOut.IsRequestSuccessful)
                        {
                            Intent intent = new Intent(Context, typeof(MainActivity));
                            StartActivity(intent);
                            // Starts MainActivity, then closes this activity and the activities
                            // below it in the task that share its affinity.
                            Activity.FinishAffinity();
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception e)
            {
                Utility.ShowToasts(e.Message, Context);

            }
        }
    }
}
