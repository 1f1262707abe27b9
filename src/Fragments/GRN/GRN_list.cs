/*
 * Shows the GRN document list in a fragment with search, opening an entry, starting a new entry,
 * going home and logout. Loads ask GRNBAL with the last logged-in user's token, profile key and
 * company, trim DocDate and SupplierInvoiceDate to the text before 'T', keep the rows in
 * tableObject and bind a new GRN_list_Adapter over that list. The first page loads when the view
 * is created, each non-empty search text replaces the list, and item clicks index tableObject by
 * the adapter's id. Logout follows the same confirm, server call and restart at MainActivity as
 * the dispatch list.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.GRN;
using MelvoBex.Activities.Login;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoBex.Fragments.GRN
{
    public class GRN_list : Android.App.Fragment
    {
        private ListView listViewobject;
        private ImageView imageViewNewSalesIcon;
        /// <summary>
        /// Null until a load succeeds. It is replaced by each successful load or matching search
        /// and indexed by item clicks.
        /// </summary>
        private List<Table> tableObject;
        private LoadingView progressbar;
        /// <summary>
        /// Never assigned here, so it stays 0 and only the first page is requested.
        /// </summary>
        private int currentPageNo;
        private AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.GRN_List, container, false);

            listViewobject = view.FindViewById<ListView>(Resource.Id.GRNlist);
            progressbar = (LoadingView)view.FindViewById(Resource.Id.progressView);
            AutoCompleteTextViewSearch = view.FindViewById<AutoCompleteTextView>(Resource.Id.autoCompleteTextView1);
            (Activity as AppCompatActivity).SupportActionBar.CustomView = GetCustomActionBarView();
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.imagViewNewSalesIcon);
            imageViewNewSalesIcon.Click += (c, e) =>
            {
                Intent i = new Intent(Activity, typeof(NewGRN));
                StartActivity(i);
            };
            listViewobject.ItemClick += listviewObject_Itemclicked;
            // The first request is started before the search hook is attached; the hook is wired
            // as soon as that call reaches its first await.
            GetGRNOrderList();
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;

            return view;
        }
        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            if (e.Editable.Length() > 0)
            {
                GetGRNListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }
        /// <summary>
        /// e.Id is used as an index into tableObject, which holds while the adapter's item ids are
        /// positions in that list. The row's ID is passed to ViewGRN as the GRNlistID string extra.
        /// </summary>
        public void listviewObject_Itemclicked(Object sender, AdapterView.ItemClickEventArgs e)
        {
            string ViewGRNitemsname = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).ID);
            Intent GoToNextActivity = new Intent(Activity, typeof(ViewGRN));
            GoToNextActivity.PutExtra("GRNlistID", ViewGRNitemsname);
            StartActivity(GoToNextActivity);
        }

        /// <summary>
        /// Builds the same action bar as the dispatch list but with a GRN title: back starts
        /// HomeActivity, and logout asks for confirmation before calling SuccessfullLogout.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            View view = layoutInflater.Inflate(Resource.Layout.CustomActionBar, null);
            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.txtTitle);
            ImageView imageViewBack = view.FindViewById<ImageView>(Resource.Id.imageViewBack);
            ImageView imageViewLogout = view.FindViewById<ImageView>(Resource.Id.imageViewLogout);
            titleTextView.Text = "GRN";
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

        public async void GetGRNOrderList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (entitiUserInfo != null)
                    {
                        progressbar.Show();
                        // Only the new-item icon is hidden during the load; the search box stays
                        // visible.
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        GRNBAL gRBAL = new GRNBAL();
                    SalesOrderList salesOrderList = await gRBAL.GetGRNOrderList(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey, entitiUserInfo.DefaultCompanyID, currentPageNo);

                        // A failed or empty reply keeps the current list.
                        if (salesOrderList.IsRequestSuccessful && salesOrderList.Data.Table.Count > 0)
                        {
                            tableObject = new List<Table>();
                            foreach (var res in salesOrderList.Data.Table)
                            {
                                // Both dates must be present, because a null DocDate or
                                // SupplierInvoiceDate makes Split throw and the catch then shows
                                // the exception message.
                                string[] splitdoc = res.DocDate.Split('T');
                                res.DocDate = splitdoc[0];
                                string[] split = res.SupplierInvoiceDate.Split('T');
                                res.SupplierInvoiceDate = split[0];
                                tableObject.Add(res);
                            }
                            listViewobject.Adapter = new GRN_list_Adapter(tableObject);
          
                        }
                        imageViewNewSalesIcon.Visibility = ViewStates.Visible;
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
                // On failure the icon is restored and the exception message is shown.
                progressbar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                MelvoBex.Utils.Utility.ShowToasts(e.Message, Context);
            }
        }


        public async void GetGRNListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo entitiUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (entitiUserInfo != null)
                    {
                        progressbar.Show();
                        GRNBAL gRBAL = new GRNBAL();

                        SalesOrderList salesOrderList = await gRBAL.GetGRNListBasedOnSearchKey(entitiUserInfo.AuthenticationToken, entitiUserInfo.ProfileManagerKey, searchKeyWord, entitiUserInfo.DefaultCompanyID);
                        // A reply to a search text that has since changed is not shown.
                        if (salesOrderList.IsRequestSuccessful && searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                        {
                            // A matching reply replaces the whole list, so an empty reply clears
                            // the screen.
                            tableObject = new List<Table>();
                            foreach (var res in salesOrderList.Data.Table)
                            {
                                string[] splitdoc = res.DocDate.Split('T');
                                res.DocDate = splitdoc[0];
                                string[] split = res.SupplierInvoiceDate.Split('T');
                                res.SupplierInvoiceDate = split[0];
                                tableObject.Add(res);
                            }
                            listViewobject.Adapter = new GRN_list_Adapter(tableObject);
                        }
                        // Hidden whether the reply was shown or dropped.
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
                MelvoBex.Utils.Utility.ShowToasts(e.Message, Activity);
            }
        }

        /// <summary>
        /// After a successful server logout, this starts MainActivity, and FinishAffinity closes
        /// this activity and those below it. Offline it only shows a toast, and an unsuccessful
        /// reply shows nothing.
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
                MelvoBex.Utils.Utility.ShowToasts(e.Message, Context);
            }
        }
    }
}
