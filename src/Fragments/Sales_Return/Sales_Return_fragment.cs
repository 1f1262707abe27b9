/*
 * Shows the signed-in user's sales returns as a list, with search and page-by-page loading. When
 * the view is created it installs a custom action bar, wires the search, row-click, new-return and
 * load-more handlers, and then loads the first page. Every request uses the last logged user from
 * ANLoginManager and calls SalesReturnBAL. Each row has its DocDate cut at 'T' and goes into
 * salesReturnObject, which backs a new SalesReturn_Adapter and which row clicks index by row id.
 * The first load and searches replace that list, while Load More raises currentPageNo and appends
 * to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Activities.SalesReturn;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoBex.Fragments.Sales_Return
{
    public class Sales_Return_fragment : Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        LoadingView progressBar;
        /// <summary>
        /// Rows behind the current adapter; row clicks read the return's ID from it by row id.
        /// </summary>
        List<DispatchTable> salesReturnObject = new List<DispatchTable>();
        /// <summary>
        /// This field is never looked up or assigned from the layout.
        /// </summary>
        SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Page index sent to GetSalesReturnList; it starts at 0, so the first Load More asks for
        /// page 1.
        /// </summary>
        int currentPageNo;
        /// <summary>
        /// Adapter count recorded in the Load More click handler, before the new page is added; the
        /// list scrolls there afterwards.
        /// </summary>
        int maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Views are found before GetSalesReturnList runs because it uses them. The host must be an
        /// AppCompatActivity, or the action bar cast throws.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Sales_Return_fragment, container, false);


            listViewobject = view.FindViewById<ListView>(Resource.Id.list);
            progressBar = view.FindViewById<LoadingView>(Resource.Id.process_bar_holder);
            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.searchView);
            // Each edit of the search text can send its own request.
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.newSalesDockIcon);
            imageViewNewSalesIcon.Click += delegate
            {
                var intent = new Intent(Activity, typeof(AddNewSalesReturnItem));
                StartActivity(intent);
            };


            listViewobject.ItemClick += listviewObject_Itemclicked;
            btnLoadMore = view.FindViewById<Button>(Resource.Id.btnLoadMore);
            btnLoadMore.Click += btnLoadMore_Click;
            // Starts loading the first page; the method is async void, so the view is returned
            // right away.
            GetSalesReturnList();

            return view;

        }

        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Only non-empty text searches; an empty box leaves the list as it was.
            if (e.Editable.Length() > 0)
            {
                GetSalesReturnListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());

            }
        }

        public void listviewObject_Itemclicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Uses the clicked row's id as an index into salesReturnObject. Only the ID is passed
            // on, under the key "SalesReturnListID".
            string SalesReturnListID = Convert.ToString(salesReturnObject.ElementAt(Convert.ToInt32(e.Id)).ID);


            Intent intent = new Intent(Activity, typeof(MelvoBex.Activities.Sales_Return.viewEdit_SalesReturns));
            intent.PutExtra("SalesReturnListID", SalesReturnListID);
            StartActivity(intent);
        }
        // Action Bar
        public View GetCustomActionBarView()
        {
            // Builds the bar from Home_Layout without a parent, with the "Sales Return" title and
            // the back and logout handlers.
            LayoutInflater mInflater = LayoutInflater.From(Activity);
            var view = mInflater.Inflate(Resource.Layout.Home_Layout, null);

            TextView textViewDescription = view.FindViewById<TextView>(Resource.Id.fragment_header);

            ImageView imageViewBackArrow = view.FindViewById<ImageView>(Resource.Id.back_arrow);
            ImageView imageViewLogoutIcon = view.FindViewById<ImageView>(Resource.Id.logout);

            textViewDescription.Text = "Sales Return";

            imageViewBackArrow.Visibility = Android.Views.ViewStates.Visible;
            // Back starts HomeActivity rather than finishing this screen.
            imageViewBackArrow.Click += delegate
            {
                Intent intent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(intent);
            };

            imageViewLogoutIcon.Click += delegate
            {
                // Shows a confirmation dialog; only OK calls SuccessfullLogout.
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
        /// Replaces the list with matches for searchKeyWord. Without network it shows a toast;
        /// without a logged user it does nothing.
        /// </summary>
        public async void GetSalesReturnListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                bool networkStatus = Utility.IsNetworkAvailable(Activity);

                if (networkStatus)
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    if (userInfo != null)
                    {
                        progressBar.Show();

                        // The keyword, token, profile key and default company of the last logged
                        // user go to the search call.
                        DispatchList returnList = await new SalesReturnBAL().GetSalesReturnListBasedOnSearchKey(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, searchKeyWord, userInfo.DefaultCompanyID);


                        if (returnList.IsRequestSuccessful)
                        {
                            // An empty result empties the list; a reply to a search text that has
                            // since changed is not shown.
                            if (searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                            {
                                salesReturnObject = new List<DispatchTable>();
                                foreach (DispatchTable item in returnList.Data.Table)
                                {
                                    // Keeps the text before the first 'T'; a DocDate without 'T'
                                    // stays whole.
                                    var dateTime = item.DocDate.Split('T');
                                    item.DocDate = dateTime[0];
                                    salesReturnObject.Add(item);


                                }

                                // A new adapter over the new list keeps the click indexes in step
                                // with the rows shown.
                                listViewobject.Adapter = new SalesReturn_Adapter(salesReturnObject);

                            }
                        }
                        // The catch hides the progress bar after an exception from the call.
                        progressBar.Hide();
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }

            }
            catch (Exception e)
            {
                progressBar.Hide();
                Utility.ShowToasts(e.Message, Activity);

            }
        }

        /// <summary>
        /// Loads page currentPageNo into a new list, hiding the new-return icon and the search box
        /// while it waits.
        /// </summary>
        public async void GetSalesReturnList()
        {
            try
            {
                bool networkStatus = Utility.IsNetworkAvailable(Activity);

                if (networkStatus)
                {
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    if (userInfo != null)
                    {
                        progressBar.Show();
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        AutoCompleteTextViewSearch.Visibility = ViewStates.Gone;
                        // When this runs from OnCreateView, currentPageNo is still 0.
                        DispatchList returnList = await new SalesReturnBAL().GetSalesReturnList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID, currentPageNo);


                        if (returnList.IsRequestSuccessful)
                        {
                            // An empty page keeps the previous adapter and leaves the search box
                            // hidden.
                            if (returnList.Data.Table.Count > 0)
                            {
                                salesReturnObject = new List<DispatchTable>();
                                foreach (DispatchTable item in returnList.Data.Table)
                                {
                                    var dateTime = item.DocDate.Split('T');
                                    item.DocDate = dateTime[0];
                                    salesReturnObject.Add(item);


                                }

                                listViewobject.Adapter = new SalesReturn_Adapter(salesReturnObject);
                                // The search box appears only after a first page with rows.
                                AutoCompleteTextViewSearch.Visibility = ViewStates.Visible;
                            }
                        }
                        // This runs only when a user was found, which is also the only case in
                        // which the icon was hidden.
                        progressBar.Hide();
                        imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }

            }
            catch (Exception e)
            {
                progressBar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts(e.Message, Context);

            }
        }

        /// <summary>
        /// Fetches the next page and appends it. All of the work is posted back to the UI thread;
        /// Task.Run only makes the RunOnUiThread call come from a background thread.
        /// </summary>
        public void btnLoadMore_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                // Posted from a background thread, this runs after the click handler has returned
                // and set maxPosition.
                Activity.RunOnUiThread(async () =>
                {
                    progressBar.Show();
                    // The page is raised first. Example: after the first load it is 0, so the
                    // first click requests page 1 and the second click requests page 2.
                    currentPageNo += 1;
                    var userInfo = ANLoginManager.getInstance().GetLastLoggedUser();

                    DispatchList returnList = await new SalesReturnBAL().GetSalesReturnList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID, currentPageNo);

                    if (returnList.Data != null)
                    {
                        foreach (DispatchTable item in returnList.Data.Table)
                        {
                            var dateTime = item.DocDate.Split('T');
                            item.DocDate = dateTime[0];
                            salesReturnObject.Add(item);


                        }

                        // The adapter is rebuilt over every row loaded so far.
                        listViewobject.Adapter = new SalesReturn_Adapter(salesReturnObject);


                        // The last call decides the position: with 50 rows before the click, the
                        // list lands on row 50, the first new one.
                        int currentPosition = listViewobject.FirstVisiblePosition;
                        listViewobject.SetSelectionFromTop(currentPosition, 0);
                        listViewobject.SetSelection(maxPosition);

                        // A page with fewer than 50 rows hides the button; 50 or more keeps it
                        // shown.
                        if (returnList.Data.Table.Count < 50)
                        {
                            btnLoadMore.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            btnLoadMore.Visibility = ViewStates.Visible;

                        }

                    }
                    progressBar.Hide();


                });
            });
            // The count is taken before the appended rows exist.
            maxPosition = listViewobject.Count;
        }
        /// <summary>
        /// Logs out through AccountBAL with the last logged user's token and profile key. Only a
        /// successful reply leaves the screen.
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
                            // Starts MainActivity, then closes this activity and those below it in
                            // the task that share its affinity.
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
