/*
 * Shows the dispatch document list in a fragment and lets the user search it, page through it,
 * open an entry, start a new entry, go home or log out. Every load asks DispatchBAL with the last
 * logged-in user's token, profile key and company, trims each DocDate to the text before 'T',
 * keeps the rows in dispatchesObject and binds a new DispatechesListAdapter over that same list.
 * The first page loads when the view is created. A search replaces the list, Load More appends the
 * next page, and item clicks index dispatchesObject by the adapter's position id. Logout confirms
 * in a dialog, then calls AccountBAL and restarts at MainActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Dispatch;
using MelvoBex.Activities.Login;
using MelvoBex.Adapters;
using MelvoBex.CommonMethods;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelvoBex.Fragments.Dispatch
{
    public class Dispatech_fragment : Android.App.Fragment
    {
        private ListView listViewobject;
        private ImageView imageViewNewSalesIcon;
        private LoadingView progressBar;
        /// <summary>
        /// Rebuilt or extended just before each new adapter is created from it, so a clicked
        /// position maps straight to its row. The first load and searches replace it, and Load More
        /// appends to it.
        /// </summary>
        private List<DispatchTable> dispatchesObject = new List<DispatchTable>();
        /// <summary>
        /// Page number sent with each list request; it starts at 0, and only Load More raises it.
        /// </summary>
        private int currentPageNo;
        /// <summary>
        /// Row count recorded when Load More is tapped, and used as the scroll target once the new
        /// page has been added.
        /// </summary>
        private int maxPosition;
        private Button btnLoadMore;
        private AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Disptech_layout, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.DispatchDocumentlist);
            progressBar = view.FindViewById<LoadingView>(Resource.Id.progressView);
            (Activity as AppCompatActivity).SupportActionBar.CustomView = GetCustomActionBarView();
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            AutoCompleteTextViewSearch = (Android.Widget.AutoCompleteTextView)view.FindViewById(Resource.Id.autoCompleteTextView1);
            // Runs on every edit of the search box, so each typed character can start a request.
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.imagViewNewSalesIcon);
            listViewobject.ItemClick += listviewObject_Itemclicked;
            btnLoadMore = view.FindViewById<Button>(Resource.Id.btnLoadMore);
            btnLoadMore.Click += btnLoadMore_Click;
            imageViewNewSalesIcon.Click += (c, e) =>
            {
                Intent i = new Intent(Activity, typeof(AddNewDispatchItem));
                StartActivity(i);
            };

            // The first page is requested each time the view is created.
            GetDisPatchList();

            return view;
        }
        /// <summary>
        /// e.Id comes from the adapter's GetItemId, which returns the position, so it indexes
        /// dispatchesObject. The row's ID is passed to viewEdit_Dispatch as the DispatchListID
        /// string extra.
        /// </summary>
        public void listviewObject_Itemclicked(Object sender, AdapterView.ItemClickEventArgs e)
        {
            string ViewGRNitemsname = Convert.ToString(dispatchesObject.ElementAt(Convert.ToInt32(e.Id)).ID);
            Intent GoToNextActivity = new Intent(Activity, typeof(viewEdit_Dispatch));
            GoToNextActivity.PutExtra("DispatchListID", ViewGRNitemsname);
            StartActivity(GoToNextActivity);
        }

        /// <summary>
        /// Builds the action bar. Back starts HomeActivity as a new activity, and logout asks for
        /// confirmation: OK calls SuccessfullLogout, while Cancel only closes the dialog.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            View view = layoutInflater.Inflate(Resource.Layout.CustomActionBar, null);
            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.txtTitle);
            ImageView imageViewBack = view.FindViewById<ImageView>(Resource.Id.imageViewBack);
            ImageView imageViewLogout = view.FindViewById<ImageView>(Resource.Id.imageViewLogout);
            titleTextView.Text = "Dispatch";
            imageViewBack.Visibility = ViewStates.Visible;
            imageViewBack.Click += (c, e) =>
            {
                Intent i = new Intent(Activity, typeof(HomeActivity));
                StartActivity(i);
            };
            imageViewLogout.Click += (c, e) =>
            {
                Android.App.AlertDialog.Builder _dialog = new Android.App.AlertDialog.Builder(Context);
                Android.App.AlertDialog alert = _dialog.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (co, ev) =>
                {
                    SuccessfullLogout();
                });
                alert.SetButton2("Cancel", (co, ev) =>
                {
                    return;
                });
                alert.Show();
            };
            return view;
        }
        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Empty text starts no request, so clearing the box keeps the last results on screen.
            if (e.Editable.Length() > 0)
            {
                GetDispatchListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }
        public async void GetDispatchListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (entitiUserInfo != null)
                    {
                        progressBar.Show();
                        DispatchBAL dispatchBAL = new DispatchBAL();

                        DispatchList dispatchList = await dispatchBAL.GetDispatchListBasedOnSearchKey(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey, searchKeyWord, entitiUserInfo.DefaultCompanyID);
                        // A reply to a search text that has since changed is not shown.
                        if (dispatchList.IsRequestSuccessful && searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                        {
                            // A matching reply replaces the whole list, and an empty reply clears
                            // the screen. currentPageNo is left as it is.
                            dispatchesObject = new List<DispatchTable>();
                            foreach (var res in dispatchList.Data.Table)
                            {
                                string[] split = res.DocDate.Split('T');
                                res.DocDate = split[0];
                                dispatchesObject.Add(res);
                            }
                            listViewobject.Adapter = new DispatechesListAdapter(dispatchesObject);
                        }
                        // Hidden whether the reply was shown, dropped as stale or unsuccessful.
                        progressBar.Hide();
                    }
                }
                else
                {
                    // When offline, no request is made and the current list stays.
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (Exception e)
            {
                progressBar.Hide();
                MelvoBex.Utils.Utility.ShowToasts(e.Message, Activity);
            }
        }
        public async void GetDisPatchList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (entitiUserInfo != null)
                    {
                        progressBar.Show();
                        // The new-item icon and the search box are hidden during the load. The
                        // icon always returns afterwards, but the search box returns only when the
                        // page had rows.
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        AutoCompleteTextViewSearch.Visibility = ViewStates.Gone;
                        DispatchBAL dispatchBAL = new DispatchBAL();
                       DispatchList dispatchList = await dispatchBAL.GetDisPatchList(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey, entitiUserInfo.DefaultCompanyID, currentPageNo);
                        // A failed or empty reply leaves the previous list and adapter in place.
                        if (dispatchList.IsRequestSuccessful && dispatchList.Data.Table.Count > 0)
                        {
                            dispatchesObject = new List<DispatchTable>();
                            foreach (var res in dispatchList.Data.Table)
                            {
                                string[] split = res.DocDate.Split('T');
                                res.DocDate = split[0];
                                dispatchesObject.Add(res);
                            }
                            listViewobject.Adapter = new DispatechesListAdapter(dispatchesObject);
                            AutoCompleteTextViewSearch.Visibility = ViewStates.Visible;
                        }
                        progressBar.Hide();
                        imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (Exception)
            {
                // On failure the icon comes back, but the search box stays hidden.
                progressBar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts("something went wrong", Activity);
            }
        }


        /// <summary>
        /// Task.Run only hands the work back to the UI thread through RunOnUiThread. The request,
        /// list update and scrolling therefore run later on the UI thread, after maxPosition has
        /// been set at the end of this handler.
        /// </summary>
        public void btnLoadMore_Click(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                Activity.RunOnUiThread(async () =>
                {
                    this.progressBar.Show();
                    // The page number is raised before the request is made.
                    this.currentPageNo = this.currentPageNo + 1;
                    var entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    DispatchBAL dispatchBAL = new DispatchBAL();
                   DispatchList source = await dispatchBAL.GetDisPatchList(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey, entitiUserInfo.DefaultCompanyID, currentPageNo);
                    // A reply without Data appends nothing and leaves the button as it is.
                    if (source.Data != null)
                    {
                        foreach (var res in source.Data.Table)
                        {
                            string[] split = res.DocDate.Split('T');
                            res.DocDate = split[0];
                            this.dispatchesObject.Add(res);
                        }
                        // Example: with 50 rows shown, maxPosition is 50. After 50 more rows are
                        // appended, the adapter is rebuilt over 100 rows and SetSelection(50)
                        // moves to the first new row.
                        this.listViewobject.Adapter = new DispatechesListAdapter(dispatchesObject);
                        int index = this.listViewobject.FirstVisiblePosition;
                        this.listViewobject.SetSelectionFromTop(index, 0);
                        this.listViewobject.SetSelection(this.maxPosition);
                        // A page of fewer than 50 rows is taken as the last one, so the button is
                        // hidden; a page of 50 or more keeps it visible.
                        if (source.Data.Table.Count < 50)
                        {
                            this.btnLoadMore.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            this.btnLoadMore.Visibility = ViewStates.Visible;
                        }
                    }

                    progressBar.Hide();
                });
            });
            // Runs before the posted UI work, so maxPosition holds the row count from before the
            // append.
            maxPosition = listViewobject.Count;
        }

        /// <summary>
        /// After a successful server logout, this starts MainActivity, and FinishAffinity closes
        /// this activity and those below it in the same task. Offline it only shows a toast, and an
        /// unsuccessful reply shows nothing.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (MelvoBex.Utils.Utility.IsNetworkAvailable(Context))
                {
                    UserInfo entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (entitiUserInfo != null)
                    {
                        AccountBAL Account = new AccountBAL();
                        UserInfo LoggedOut = await Account.GetSuccessfullLogout(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey);
                        if (LoggedOut.IsRequestSuccessful)
                        {
                            Intent ToHomePage = new Intent(Context, typeof(MainActivity));
                            StartActivity(ToHomePage);
                            Activity.FinishAffinity();
                        }
                    }
                }
                else
                {
                    MelvoBex.Utils.Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception e)
            {
                MelvoBex.Utils.Utility.ShowToasts(e.Message , Context);
            }



        }
    



    }
}
