/*
 * Shows a searchable list of purchase returns for the last logged-in user and lets the user open
 * one, start a new one, go home or log out. OnCreateView builds the screen, installs a custom
 * action bar and starts the first load; typing in the search box replaces the rows with server
 * results for that text. Both loads rebuild tableObject and the adapter together, and the item
 * click handler reads tableObject by row id, so the two must stay in step. Every server call first
 * needs network access and a stored user, and errors are shown as toasts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using static Android.Views.View;
using static Android.Widget.AdapterView;

namespace MelvoBex.Fragments.Purchase_Return
{
    public class PurchaseReturn_list : Android.App.Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        /// <summary>
        /// Rows currently shown in the list; each successful load replaces it with a new list
        /// rather than appending, and it stays null until the first one.
        /// </summary>
        List<Table> tableObject;
        LoadingView progressbar;
        /// <summary>
        /// Page number sent with the plain list request; starts at 0.
        /// </summary>
        int currentPageNo = 0;
        int maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
           
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {


            View view = inflater.Inflate(Resource.Layout.PurchaseReturn_list_layout, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.PurchaseReturnListview);

            // From here on, the host activity must be an AppCompatActivity with a support action
            // bar; otherwise the cast yields null or the bar is null, and setting the custom view
            // throws.
            progressbar = view.FindViewById(Resource.Id.purchaseLoadingView) as LoadingView;

            //of custom view
            (Activity as AppCompatActivity).SupportActionBar.CustomView = GetCustomActionBarView();
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowCustomEnabled(true);


            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.AutoCompleteTextViewSearch);
            // Each edit fires a search, so several requests can be in flight at once; the search
            // method drops replies whose text no longer matches the box.
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.imageViewNewSalesIcon);
            imageViewNewSalesIcon.Click += (c, e) =>
            {
                Intent intent = new Intent(Activity, typeof(Activities.Purchase_Retrun.New_purchase_return));
                StartActivity(intent);
            };

            listViewobject.ItemClick += listviewObject_Itemclicked;

            // The first load is started without awaiting, so the view is returned while the
            // request runs and the rows appear when it completes.
            this.GetPurchaseReturnList();
            return view;
        }

        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // An emptied box makes no request, so after the search text is cleared the last
            // results stay on screen.
            if (e.Editable.Length() > 0)
            {
                this.GetPurchaseReturnListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }

        public void listviewObject_Itemclicked(object sender, ItemClickEventArgs e)
        {
            // The clicked row's id is used as an index into tableObject, so the adapter must
            // report each row's position as its id; that record's ID is sent as a string under the
            // key ReturnListID.
            var productSelecteditem = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).ID);
            Intent intent = new Intent(Activity, typeof(Activities.Purchase_Retrun.View_purchase_return));
            intent.PutExtra("ReturnListID", productSelecteditem);     //passing return list Id 
            StartActivity(intent);
        }
        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            // Inflated without a parent; OnCreateView installs the result as the action bar's
            // custom view.
            View abView = layoutInflater.Inflate(Resource.Layout.header_layput, null);
            //TextView
            TextView txtNewfragmentTitle = abView.FindViewById<TextView>(Resource.Id.txtNewfragmentTitle);
            ImageView imgReturnIcon = abView.FindViewById<ImageView>(Resource.Id.imgReturnIcon);
            ImageView ImgLogout_Action = abView.FindViewById<ImageView>(Resource.Id.ImageView1);
            txtNewfragmentTitle.Text = "Purchase Return";


            imgReturnIcon.Visibility = ViewStates.Visible;
            imgReturnIcon.Click += (c, e) =>
            {
                Intent intent = new Intent(Activity, typeof(Activities.Login.HomeActivity));
                StartActivity(intent);
            };

            // Logout asks for confirmation first; only OK calls SuccessfullLogout, and Cancel's
            // empty delegate just lets the dialog close.
            ImgLogout_Action.Click += (c, e) =>
            {
                Android.App.AlertDialog.Builder alertbuilder = new Android.App.AlertDialog.Builder(Context);
                Android.App.AlertDialog alert = alertbuilder.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", delegate
                {
                    this.SuccessfullLogout();
                });
                alert.SetButton2("Cancel", delegate
                {
                });
                alert.Show();
            };

            return abView;
        }


        /// <summary>
        /// Loads purchase returns for the stored user's default company and page currentPageNo. The
        /// new-return icon is hidden while the request runs and shown again afterwards, including
        /// after an exception. If the reply fails or has no rows, tableObject and the adapter keep
        /// their previous contents.
        /// </summary>
        public async void GetPurchaseReturnList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (UserInfo != null)
                    {
                        progressbar.Show();

                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        PurchaseReturnBAL purchaseReturn = new PurchaseReturnBAL();
                        SalesOrderList responserecords = await purchaseReturn.GetPurchaseReturnList(UserInfo.AuthenticationToken, UserInfo.ProfileManagerKey, UserInfo.DefaultCompanyID, currentPageNo);
                        if (responserecords.IsRequestSuccessful && responserecords.Data.Table.Count > 0)
                        {
                            tableObject = new List<Table>();
                            foreach (var item in responserecords.Data.Table)
                            {
                                // DocDate keeps only the text before the first 'T', so a value in
                                // the form yyyy-MM-ddTHH:mm:ss becomes yyyy-MM-dd; a value without
                                // 'T' is left unchanged.
                                string[] PickListDate = item.DocDate.Split('T');
                                item.DocDate = PickListDate[0];
                                tableObject.Add(item);
                            }
                            // A new adapter is built from tableObject on each load, so the list
                            // shows exactly the rows the click handler indexes.
                            listViewobject.Adapter = new PurchaseReturn_list_Adapter(tableObject);
                        }
                        
                    }
                    // Reached whenever the network check passes, even with no stored user, so the
                    // progress view is hidden and the icon shown in that case too.
                    progressbar.Hide();
                    imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (Exception ex)
            {
                progressbar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        /// <summary>
        /// Searches purchase returns by keyword for the stored user's default company. There is no
        /// row count check here, so a successful empty reply clears the list. The new-return icon
        /// is left as it is.
        /// </summary>
        public async void GetPurchaseReturnListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    UserInfo UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (UserInfo != null)
                    {
                        progressbar.Show();
                        PurchaseReturnBAL purchaseReturn = new PurchaseReturnBAL();
                        SalesOrderList responserecords = await purchaseReturn.GetPurchaseReturnListBasedOnSearchKey(UserInfo.AuthenticationToken, UserInfo.ProfileManagerKey, searchKeyWord, UserInfo.DefaultCompanyID);
                        // A reply to a search text that has since changed is not shown.
                        if (responserecords.IsRequestSuccessful && searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                        {
                            tableObject = new List<Table>();
                            foreach (var item in responserecords.Data.Table)
                            {
                                string[] PickListDate = item.DocDate.Split('T');
                                item.DocDate = PickListDate[0];
                                tableObject.Add(item);
                            }
                            listViewobject.Adapter = new PurchaseReturn_list_Adapter(tableObject);
                        }
                        // Runs only when a user is found; the catch hides it after an exception.
                        progressbar.Hide();
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (Exception ex)
            {
                progressbar.Hide();
                Utility.ShowToasts(ex.Message, Activity);
            }
        }
        /// <summary>
        /// Logs the stored user out on the server and opens MainActivity only if the server reports
        /// success; with no stored user or a failed reply nothing visible happens.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {

                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (UserInfo != null)
                    {

                        AccountBAL Repository = new AccountBAL();
                        UserInfo LogoutInfo = await Repository.GetSuccessfullLogout(UserInfo.AuthenticationToken, UserInfo.ProfileManagerKey);
                        if (LogoutInfo.IsRequestSuccessful)
                        {
                            Intent intent = new Intent(Context, typeof(MainActivity));
                            this.StartActivity(intent);
                           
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

                Utility.ShowToasts(ex.Message, Context);
            }
        }
    }
}
