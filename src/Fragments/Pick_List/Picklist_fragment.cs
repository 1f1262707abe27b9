/*
 * Shows the picklist list page by page, with keyword search, a load-more button, and links to add
 * or open a picklist. OnCreateView wires the handlers and loads the first page. Search results and
 * each page then replace or extend tableObject, the only source the adapter and row taps read
 * from. Dates arrive with a time part that is cut off before display, and currentPageNo and
 * maxPosition carry paging state between load-more taps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using Newtonsoft.Json;

namespace MelvoBex.Fragments.Pick_List
{
    public class Picklist_fragment : Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        MelvoBex.Views.LoadingView progressbar;
        /// <summary>
        /// Rows behind the current adapter. Row taps index into it, so every adapter rebuild uses
        /// this list.
        /// </summary>
        List<Table> tableObject = new List<Table>();
        /// <summary>
        /// Page number sent to the server. It starts at 0 and only load-more raises it; a search
        /// does not reset it.
        /// </summary>
        int currentPageNo;
        /// <summary>
        /// Row count recorded at a load-more tap, used afterwards to scroll to the first appended
        /// row.
        /// </summary>
        int maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Picklist_Fragment, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.myListView);
            progressbar = (MelvoBex.Views.LoadingView)view.FindViewById(Resource.Id.loadingView);

            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.textEntrySearch);
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.imageViewAddnewSales);
            AutoCompleteTextViewSearch.AfterTextChanged += OnTextChanged;

            listViewobject.ItemClick += listViewobject_ItemClick;
            btnLoadMore = view.FindViewById<Button>(Resource.Id.btnLoadMore);
            btnLoadMore.Click += btnLoadMore_Click;

            imageViewNewSalesIcon.Click += delegate (object c, EventArgs e) {
                var intent = new Android.Content.Intent(Activity, typeof(MelvoBex.Activities.PickList.AddNewPickListItem));
                StartActivity(intent);
            };
            // The first page is requested as soon as the view is built, with currentPageNo still
            // 0.
            GetPickList();


            return view;
        }

        /// <summary>
        /// Builds the action bar view with the PickList title, a left icon that opens the home
        /// screen, and a right icon that asks before logging out.
        /// </summary>
        public Android.Views.View GetCustomActionBarView()
        {
            LayoutInflater inflater = LayoutInflater.From(Activity);
            View customView = inflater.Inflate(Resource.Layout.customiseLayout, null);
            TextView textViewTitle = customView.FindViewById<TextView>(Resource.Id.customHeaderTextView);
            ImageView imageViewLeft = customView.FindViewById<ImageView>(Resource.Id.imageviewOne);
            textViewTitle.Text = "PickList";
            ImageView imageViewRight = customView.FindViewById<ImageView>(Resource.Id.imageviewThree);
            imageViewLeft.Visibility = ViewStates.Visible;

            imageViewLeft.Click += delegate (object c, EventArgs e) {
                var intent = new Intent(Activity, typeof(MelvoBex.Activities.Login.HomeActivity));
                StartActivity(intent);
            };

            imageViewRight.Click += delegate (object c, EventArgs e) {
                var alertBuilder = new Android.App.AlertDialog.Builder(Context);
                var alert = alertBuilder.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (ev, e1) =>
                {
                    SuccessfullLogout();
                });

                alert.SetButton2("Cancel", (ex, e1) =>
                {
                });

                alert.Show();
            };
            return customView;
        }

        void OnTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Every non-empty edit starts its own search request. Clearing the box does not reload
            // the unfiltered list.
            if (e.Editable.Length() > 0)
            {
                GetPicklistListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }

        protected void listViewobject_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter's row id is treated as a position in tableObject, so it must match the
            // row's index.
            var id = System.Convert.ToInt32(e.Id);
            // The row's ID is sent as text under the PicklistID extra.
            string headerID = System.Convert.ToString(tableObject.ElementAt(id).ID);
            Intent intent = new Intent(Activity, typeof(MelvoBex.Activities.Pick_List.ViewEditPicklistItem));
            intent.PutExtra("PicklistID", headerID);
            StartActivity(intent);
        }

        public async void GetPicklistListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userInfo != null)
                    {
                        progressbar.Show();
                        SalesOrderList data = await new PickListBAL().GetPicklistListBasedOnSearchKey(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, searchKeyWord, userInfo.DefaultCompanyID);
                        if (data.IsRequestSuccessful)
                        {
							// An empty result empties the list; a reply to a search text that
							// has since changed is not shown.
							if (searchKeyWord == AutoCompleteTextViewSearch.Text.Trim()) {
								tableObject = new List<Table>();
								foreach (var item in data.Data.Table) {
									// Keeps the part before the first T, so a value shaped like
									// yyyy-MM-ddTHH:mm:ss shows as yyyy-MM-dd. A value without a T
									// is kept whole.
									string[] items = item.DocDate.Split('T');
									item.DocDate = items[0];
									string[] itemValidity = item.ReqValidityDate.Split('T');
									item.ReqValidityDate = itemValidity[0];
									tableObject.Add(item);
								}
								listViewobject.Adapter = new MelvoBex.Adapters.PickListAdapter(tableObject);
							}
                        }
                    }
                    // Reached without an earlier Show when no user is logged in. The catch hides
                    // it after an exception.
                    progressbar.Hide();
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

        public async void GetPickList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userInfo != null)
                    {
                        progressbar.Show();
                        // The add icon and search box are hidden while the request runs. The
                        // search box comes back only when rows arrive.
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        AutoCompleteTextViewSearch.Visibility = ViewStates.Gone;

                        SalesOrderList data = await new PickListBAL().GetPickList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID, currentPageNo);
                        if (data.IsRequestSuccessful)
                        {
                            // An empty page leaves the existing adapter in place and keeps the
                            // search box hidden.
                            if (data.Data.Table.Count > 0)
                            {
                                tableObject = new List<Table>();
                                foreach (var item in data.Data.Table)
                                {
                                    string[] items = item.DocDate.Split('T');
                                    item.DocDate = items[0];
                                    string[] itemValidity = item.ReqValidityDate.Split('T');
                                    item.ReqValidityDate = itemValidity[0];
                                    tableObject.Add(item);
                                }
                                listViewobject.Adapter = new MelvoBex.Adapters.PickListAdapter(tableObject);
                                AutoCompleteTextViewSearch.Visibility = ViewStates.Visible;
                            }
                        }
                        progressbar.Hide();
                        // The add icon is restored here after the request and in the catch after
                        // an exception.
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
                progressbar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts(e.Message, Context);
            }
        }

        public void btnLoadMore_Click(object sender, EventArgs e)
        {
            // Task.Run only hops to a worker that posts the body back to the UI thread, so the
            // request, the list changes and the view updates all run on the UI thread.
            Task.Run(() =>
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        progressbar.Show();
                        // The page number is raised before the request, so the first tap asks for
                        // page 1.
                        currentPageNo = currentPageNo + 1;
                        UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                        SalesOrderList data = await new PickListBAL().GetPickList(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID,currentPageNo);
                        // A reply without Data leaves the list as it was, but the page number
                        // stays raised.
                        if (data.Data != null)
                        {
							foreach (var item in data.Data.Table)
							{
								string[] items = item.DocDate.Split('T');
								item.DocDate = items[0];
                                string[] itemValidity = item.ReqValidityDate.Split('T');
                                item.ReqValidityDate = itemValidity[0];
								// New rows are appended to the existing tableObject, so earlier
								// pages stay in the list.
								tableObject.Add(item);
							}
                            listViewobject.Adapter = new MelvoBex.Adapters.PickListAdapter(tableObject);
                            int index = listViewobject.FirstVisiblePosition;
                            listViewobject.SetSelectionFromTop(index, 0);

                            // maxPosition holds the row count from before this tap, because the
                            // posted body runs only after the click handler has returned. With 50
                            // rows shown it scrolls to row 50, the first new one.
                            listViewobject.SetSelection(maxPosition);

                            // A page shorter than 50 rows is taken as the last one and hides the
                            // button; a full page keeps it visible.
                            if (data.Data.Table.Count < 50)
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
            // Runs before the posted body can start, so it records the row count before any new
            // rows are added.
            maxPosition = listViewobject.Count;
        }

        /// <summary>
        /// Logs out on the server. On a successful reply it starts MainActivity and finishes the
        /// activities of this affinity, and it shows a toast when the network is missing or an
        /// exception occurs.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo getloggedInUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getloggedInUser != null)
                    {
                        UserInfo userdata = await new AccountBAL().GetSuccessfullLogout(getloggedInUser.AuthenticationToken, getloggedInUser.ProfileManagerKey);
                        if (userdata.IsRequestSuccessful)
                        {
                            var intent = new Android.Content.Intent(Context, typeof(MainActivity));
                            StartActivity(intent);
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
