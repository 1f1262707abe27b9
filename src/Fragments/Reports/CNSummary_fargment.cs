/*
 * Shows a credit note summary report in a list, with a search box that queries the server again as
 * the user types, under a custom action bar that holds back and logout buttons. OnCreateView wires
 * the views and the search handler, installs the action bar and starts the first load. Both
 * loaders get the signed-in user from ANLoginManager and call ReportBAL.GetCNSummaryList, then
 * either bind a new CNSummary_report_listItem_adapter or show the no-data label. Each request runs
 * in an async void method, so failures are caught inside it and shown as a toast rather than
 * reaching the caller.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using System;
using MelvoBex.ViewModel;
using MelvoBex.Utils;
using MelvoBex.Models;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using MelvoBex.Views;
using Android.Text;
using Android.Graphics;
using Android.Content;
using System.Collections.Generic;
using MelvoBex.Adapters;
using AlertDialog = Android.App.AlertDialog;

namespace MelvoBex.Fragments.Reports
{
    public class CNSummary_fargment : Android.App.Fragment
    {
        ListView listViewobject;
        Button buttonGenrateData;
        PicklistConfirmation picklistConfirmation;
        TextView textViewNodatafound;
        List<PickListTable> customerListObject;
        LoadingView progressBar;
        AutoCompleteTextView autoCompleteTextView;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Report_DailySalesSummary_fragment, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.listViewobject);
            buttonGenrateData = (Button)view.FindViewById(Resource.Id.buttonGenrateData);
            textViewNodatafound = (TextView)view.FindViewById(Resource.Id.textViewNodatafound);
            autoCompleteTextView = (AutoCompleteTextView)view.FindViewById(Resource.Id.AutoCompleteTextViewSearch);
            progressBar = (LoadingView)view.FindViewById(Resource.Id.progressBar);
            // The handler fires after every edit, so each keystroke that leaves text in the box
            // starts its own request, and replies can arrive out of order.
            autoCompleteTextView.AfterTextChanged += autoCompleteTextView_AfterTextChanged;
            // The label starts hidden and is shown only once a load succeeds with zero rows.
            textViewNodatafound.Visibility = ViewStates.Gone;
            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            // The first load starts here without being awaited, so the view is returned while the
            // request is still running.
            GetCNSummaryList();
            return view;
        }

        private void autoCompleteTextView_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Only non-empty text starts a search, so clearing the box leaves the list that is
            // currently shown.
            if (e.Editable.Length() > 0)
            {
                GetCNSummaryListBySearchCustomer(autoCompleteTextView.Text.Trim());
            }
        }
        /// <summary>
        /// The back icon starts HomeActivity as a new activity and does not finish this one. The
        /// logout icon asks for confirmation before it calls SuccessfullLogout.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater inflator = LayoutInflater.From(Activity);
            View v = inflator.Inflate(Resource.Layout.Custom_actionbar, null);
            TextView textViewTitle = v.FindViewById<TextView>(Resource.Id.textViewTitle);
            ImageView ImageViewBack = v.FindViewById<ImageView>(Resource.Id.ImageViewBack);
            textViewTitle.Text = "Credit Note Summary";
            ImageView ImageViewLogout = v.FindViewById<ImageView>(Resource.Id.ImageViewLogout);

            ImageViewBack.Visibility = ViewStates.Visible;
            ImageViewBack.Click += delegate
            {
                Intent intent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(intent);
            };

            ImageViewLogout.Click += (s, e) =>
            {
                // Each click builds a new dialog. Only OK logs out; Cancel just closes it.
                AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                AlertDialog alertDialog = alert.Create();
                alertDialog.SetTitle("Alert");
                alertDialog.SetMessage("Are you sure? you want to Logged out account.");
                alertDialog.SetButton("OK", (c, ev) =>
                {
                    SuccessfullLogout();
                });
                alertDialog.SetButton2("Cancel", (c, ev) => { });
                alertDialog.Show();
            };
            return v;
        }
        public async void GetCNSummaryList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    // The indicator is shown before the user lookup and hidden below whether or
                    // not a user was found or the request succeeded. With no network it is never
                    // shown.
                    progressBar.Show();
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (LastLoggedUser != null)
                    {
                        var response = await new ReportBAL().GetCNSummaryList(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey, LastLoggedUser.DefaultCompanyID, string.Empty);
                        // An unsuccessful reply changes nothing on screen, so the list and the
                        // label stay as they were.
                        if (response.IsRequestSuccessful)
                        {
                            if (response.Data.Table.Count > 0)
                            {
                                textViewNodatafound.Visibility = ViewStates.Gone;
                                // Every load builds a new adapter over the returned rows rather
                                // than updating the existing one.
                                listViewobject.Adapter = new CNSummary_report_listItem_adapter(response.Data.Table);
                            }
                            else
                            {
                                textViewNodatafound.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                    progressBar.Hide();
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, Context);
            }
        }
        public async void GetCNSummaryListBySearchCustomer(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (LastLoggedUser != null)
                    {
                        // Here the indicator is shown only once a user exists, so a missing user
                        // leaves it untouched.
                        progressBar.Show();
                        var response = await new ReportBAL().GetCNSummaryList(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey, LastLoggedUser.DefaultCompanyID, searchKeyWord);
                        // A reply to a search text that has since changed is not shown.
                        if (response.IsRequestSuccessful && searchKeyWord == autoCompleteTextView.Text.Trim())
                        {
                            if (response.Data.Table.Count > 0)
                            {
                                textViewNodatafound.Visibility = ViewStates.Gone;
                                listViewobject.Adapter = new CNSummary_report_listItem_adapter(response.Data.Table);
                            }
                            else
                            {
                                textViewNodatafound.Visibility = ViewStates.Visible;
                                // An empty search result also clears the list, so earlier rows
                                // don't stay beside the no-data label.
                                listViewobject.Adapter = null;
                            }
                        }
                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, Activity);
            }
        }
        /// <summary>
        /// Ends the session on the server first. Only a successful reply opens MainActivity and
        /// calls FinishAffinity, which closes this activity and those below it in the same task, so
        /// Back can't return here. An unsuccessful reply or a missing user leaves the user on this
        /// screen.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (LastLoggedUser != null)
                    {
                        var Logout_Response = await new AccountBAL().GetSuccessfullLogout(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey);
                        if (Logout_Response.IsRequestSuccessful)
                        {
                            Intent loginForm = new Intent(Context, typeof(MainActivity));
                            StartActivity(loginForm);
                            Activity.FinishAffinity();
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception ex)
            {
                // No progress indicator was shown by this method, so only the toast is needed
                // here.
                Utility.ShowToasts(ex.Message, Context);
            }
        }
    }
}
