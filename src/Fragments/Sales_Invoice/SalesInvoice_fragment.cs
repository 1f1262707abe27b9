/*
 * Lists sales invoices page by page and lets the user search them, open one to view or edit, start
 * a new one, and log out from a custom action bar. salesInvoiceObject is the shared backing list.
 * The first-page load and each search replace it, Load More appends the next page to it, and every
 * change binds a new Sales_InvoiceList_Adapter over it. Item clicks read the invoice ID from the
 * same list. As each row is copied in, its DocDate is cut down to the text before its first 'T'.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.ViewModel;
using Android.Support.V7.App;
using MelvoBex.Views;
using static Android.App.ActionBar;
using Android.Speech.Tts;
using System.Threading.Tasks;
using MelvoBex.Activities.SalesInvoice;
using MelvoBex.Activities.Sales_Invoice;
using AlertDialog = Android.App.AlertDialog;

namespace MelvoBex.Fragments.Sales_Invoice
{
    public class SalesInvoice_fragment : Android.App.Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        LoadingView progressBar;
        /// <summary>
        /// Starts empty rather than null, so Load More can append to it even before another load
        /// has filled it.
        /// </summary>
        List<DispatchTable> salesInvoiceObject = new List<DispatchTable>();
        /// <summary>
        /// currentPageNo is the index of the last page requested, 0 for the first. maxPosition
        /// holds the row count captured on each Load More click and is used as a scroll target.
        /// </summary>
        int currentPageNo = 0, maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.SalesInvoice_fragment, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.listViewobject);
            progressBar = view.FindViewById<LoadingView>(Resource.Id.progressBar);
            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.AutoCompleteTextViewSearch);
            // Each edit that leaves text in the box starts a new search request, and replies can
            // come back in any order.
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.imageViewNewSalesIcon);
            imageViewNewSalesIcon.Click += delegate
            {
                var intent = new Intent(Activity, typeof(AddNewSalesInvoice));
                StartActivity(intent);
            };
            listViewobject.ItemClick += listviewObject_Itemclicked;
            btnLoadMore = view.FindViewById<Button>(Resource.Id.btnLoadMore);
            btnLoadMore.Click += btnLoadMore_Click;
            // Loads page 0 without awaiting it. The Load More button's visibility is changed only
            // by the Load More handler.
            GetSalesInvoiceList();
            return view;
        }
        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            if (e.Editable.Length() > 0)
            {
                GetSalesinvoiceListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }
        public void listviewObject_Itemclicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The clicked row's Id is converted to an int and used as an index into
            // salesInvoiceObject, so the adapter's item ids must match positions in that list. The
            // invoice ID is passed to ViewEdit_SalesInvoice as a string extra under
            // "InvoiceListID".
            var Id = Convert.ToString(salesInvoiceObject.ElementAt(Convert.ToInt32(e.Id)).ID);

            Intent intent = new Intent(Activity, typeof(ViewEdit_SalesInvoice));
            intent.PutExtra("InvoiceListID", Id);
            StartActivity(intent);
        }
        public View GetCustomActionBarView()
        {
            LayoutInflater inflator = LayoutInflater.From(Activity);
            View v = inflator.Inflate(Resource.Layout.Custom_actionbar, null);
            TextView textViewTitle = v.FindViewById<TextView>(Resource.Id.textViewTitle);
            ImageView ImageViewBack = v.FindViewById<ImageView>(Resource.Id.ImageViewBack);
            ImageView ImageViewLogout = v.FindViewById<ImageView>(Resource.Id.ImageViewLogout);
            textViewTitle.Text = "Sales Invoice";
            ImageViewBack.Visibility = ViewStates.Visible;
            // Starts HomeActivity as a new activity rather than finishing this one.
            ImageViewBack.Click += delegate
            {
                Intent intent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(intent);
            };

            // Each click builds a new dialog. Only OK calls SuccessfullLogout; Cancel just closes
            // it.
            ImageViewLogout.Click += (s, e) =>
            {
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
        /// <summary>
        /// Replaces the whole list with the search results; a search that returns no rows empties
        /// it.
        /// </summary>
        public async void GetSalesinvoiceListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (LastLoggedUser != null)
                    {
                        progressBar.Show();
                        DispatchList result = await new SalesInvoiceBAL().GetSalesInvoiceListBasedOnSearchKey(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey, searchKeyWord, LastLoggedUser.DefaultCompanyID);
                        // Only a successful result for the text still in the search box rebuilds the
                        // list and the adapter.
                        if (result.IsRequestSuccessful && searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                        {
                            salesInvoiceObject = new List<DispatchTable>();
                            foreach (var item in result.Data.Table)
                            {
                                // Split on 'T' keeps everything before the first 'T' as the date
                                // shown. A value with no 'T' comes back unchanged as the only
                                // element. The item is changed in place before it is added.
                                var dateParts = item.DocDate.Split('T');
                                item.DocDate = dateParts[0];
                                salesInvoiceObject.Add(item);
                            }
                            listViewobject.Adapter = new Sales_InvoiceList_Adapter(salesInvoiceObject);
                        }
                        // If the request throws, the catch hides the progress indicator.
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
        public async void GetSalesInvoiceList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (LastLoggedUser != null)
                    {
                        progressBar.Show();
                        // The add icon and the search box are hidden while the load runs. The
                        // search box comes back only if rows arrived, so an empty or failed load
                        // leaves it hidden. The add icon is restored in every outcome once a user
                        // was found, including the catch.
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        AutoCompleteTextViewSearch.Visibility = ViewStates.Gone;
                        DispatchList result = await new SalesInvoiceBAL().GetSalesInvoiceList(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey, LastLoggedUser.DefaultCompanyID, currentPageNo);
                        if (result.IsRequestSuccessful && result.Data.Table.Count > 0)
                        {
                            // Replaces the list rather than appending to it, so a first-page load
                            // drops rows gathered by earlier Load More clicks or searches.
                            salesInvoiceObject = new List<DispatchTable>();
                            foreach (var item in result.Data.Table)
                            {
                                var dateParts = item.DocDate.Split('T');
                                item.DocDate = dateParts[0];
                                salesInvoiceObject.Add(item);
                            }
                            listViewobject.Adapter = new Sales_InvoiceList_Adapter(salesInvoiceObject);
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
            catch (Exception ex)
            {
                progressBar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts(ex.Message, Context);
            }
        }
        public void btnLoadMore_Click(object sender, EventArgs e)
        {
            // The work is posted straight back to the UI thread, so the request, the list update
            // and the view changes all run there. Task.Run only puts off when that work starts.
            Task.Run(() =>
            {
                Activity.RunOnUiThread(async () =>
                {
                    progressBar.Show();
                    // The page number goes up before the request, so the first click fetches page
                    // 1 after the initial page 0. It goes up even if the request then fails.
                    currentPageNo++;
                    UserInfo LastLoggedUser = ANLoginManager.getInstance().GetLastLoggedUser();
                    var result = await new SalesInvoiceBAL().GetSalesInvoiceList(LastLoggedUser.AuthenticationToken, LastLoggedUser.ProfileManagerKey, LastLoggedUser.DefaultCompanyID, currentPageNo);
                    // Rows are appended only when the reply carries data. Otherwise the list and
                    // the button stay as they were, and only the indicator is hidden.
                    if (result.Data != null)
                    {
                        foreach (var item in result.Data.Table)
                        {
                            var dateParts = item.DocDate.Split('T');
                            item.DocDate = dateParts[0];
                            salesInvoiceObject.Add(item);
                        }
                        // Rebinding a new adapter over the whole grown list resets the scroll. The
                        // lines below move the list first to the row that was at the top, then to
                        // maxPosition.
                        listViewobject.Adapter = new Sales_InvoiceList_Adapter(salesInvoiceObject);
                        int index = listViewobject.FirstVisiblePosition;
                        listViewobject.SetSelectionFromTop(index, 0);
                        listViewobject.SetSelection(maxPosition);
                        // A page shorter than 50 rows is treated as the last one. A reply of 30
                        // rows hides Load More; a full 50 keeps it visible for another click.
                        if (result.Data.Table.Count < 50)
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
            // Stores the list's row count in maxPosition, which the queued work reads as its
            // SetSelection target. With 50 rows shown the stored value is 50, the index just past
            // the old last row.
            maxPosition = listViewobject.Count;
        }
        /// <summary>
        /// Ends the session on the server first. Only a successful reply opens MainActivity and
        /// calls FinishAffinity, which closes this activity and those below it in the same task.
        /// Without a successful reply, or without a user, the screen stays as it is.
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
                // This method shows no progress indicator, so only the toast is needed here.
                Utility.ShowToasts(ex.Message, Context);
            }
        }
    }
}
