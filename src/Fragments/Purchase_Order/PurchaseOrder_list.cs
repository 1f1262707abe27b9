/*
 * Shows the signed-in user's purchase orders in a list, with a keyword search, a button that opens
 * a new purchase order, and a custom action bar with home and logout. Creating the view wires the
 * handlers and starts the first load. Each successful reply rebuilds tableObject and the adapter
 * together, and a row click reads the row's status and ID back out of tableObject. Logout asks for
 * confirmation, then calls the server and restarts the app at MainActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Activities.Purchase_Order;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using Java.Lang;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;

namespace MelvoBex.Fragments.Purchase_Order
{
    public class PurchaseOrder_list : Fragment
    {
        ListView listViewobject;
        ImageView imageViewNewSalesIcon;
        /// <summary>
        /// Rows behind the current adapter, with DocDate cut to its date part. It is null until a
        /// load or search succeeds, and the row click handler reads it.
        /// </summary>
        List<Table> tableObject;
        LoadingView progressbar;
        /// <summary>
        /// currentPageNo is never assigned in this class, so it stays 0 and every list request asks
        /// for page 0.
        /// </summary>
        int currentPageNo, maxPosition;
        Button btnLoadMore;
        AutoCompleteTextView AutoCompleteTextViewSearch;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_purchase_orderList, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.listView_salesOrder);
            progressbar = (LoadingView)view.FindViewById(Resource.Id.loading_view);
            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            AutoCompleteTextViewSearch = (AutoCompleteTextView)view.FindViewById(Resource.Id.autoSuggestTxt);
            AutoCompleteTextViewSearch.AfterTextChanged += AutoCompleteTextViewSearch_AfterTextChanged;
            imageViewNewSalesIcon = (ImageView)view.FindViewById(Resource.Id.plus);
            imageViewNewSalesIcon.Click += (object c, EventArgs e) =>
            {
                Intent intent = new Intent(Activity, typeof(NewPurchase_order));
                StartActivity(intent);
            };
            listViewobject.ItemClick += listviewObject_Itemclicked;
            // The first load is not awaited, so the view is returned while the request is still
            // pending.
            GetPurchaseOrderList();
            return view;
        }

        private void AutoCompleteTextViewSearch_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Empty text starts no request, so clearing the box leaves the last search results on
            // screen rather than reloading the full list.
            if (e.Editable.Length() > 0)
            {
                // The trimmed text is sent, and the reply is later compared against this same
                // trimmed value.
                GetPurchaseOrderListBySearchKeyword(AutoCompleteTextViewSearch.Text.Trim());
            }
        }
        /// <summary>
        /// Uses the click's row id as an index into tableObject, which matches the clicked row only
        /// while the adapter reports row positions as ids. It then opens ViewEdit_PurchaseOrder
        /// with the row's status and ID as string extras.
        /// </summary>
        public void listviewObject_Itemclicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            string getStatus = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).Status);
            string getIds = Convert.ToString(tableObject.ElementAt(Convert.ToInt32(e.Id)).ID);
            var intent = new Intent(Activity, typeof(ViewEdit_PurchaseOrder));
            intent.PutExtra("statusName", getStatus);
            intent.PutExtra("POListID", getIds);
            StartActivity(intent);
        }

        /// <summary>
        /// Builds a new action bar view on each call. The title is fixed, the dashboard icon opens
        /// HomeActivity, and the logout icon asks for confirmation before SuccessfullLogout runs;
        /// Cancel only closes the dialog.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater inflater = Android.Views.LayoutInflater.From(Activity);
            View v = inflater.Inflate(Resource.Layout.layout_actionbar
, null);
            TextView imgtitlename = v.FindViewById<TextView>(Resource.Id.title_textview);
            ImageView dashboardview = v.FindViewById<ImageView>(Resource.Id.Imgdashboard);
            ImageView signoutuser = v.FindViewById<ImageView>(Resource.Id.signout_user_login);
            imgtitlename.Text = "Purchase Order";
            dashboardview.Visibility = ViewStates.Visible;
            dashboardview.Click += (object c, EventArgs e) =>
            {
                Intent mainIntent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(mainIntent);
            };
            signoutuser.Click += (object c, EventArgs e) =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Context);
                AlertDialog alertbox = builder.Create();
                alertbox.SetTitle("Alert");
                alertbox.SetMessage("Are you sure? you want to Logged out account.");
                alertbox.SetButton("OK", (by, ev) =>
                {
                    SuccessfullLogout();
                });
                alertbox.SetButton2("Cancel", (@do, ev) =>
                {
                });
                alertbox.Show();
            };
            return v;
        }

        /// <summary>
        /// Loads page currentPageNo and replaces the list only when the request succeeds with at
        /// least one row; a failed or empty reply leaves the previous rows and adapter in place.
        /// </summary>
        public async void GetPurchaseOrderList()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        progressbar.Show();
                        // The new-order icon is hidden while the request runs and shown again
                        // afterwards, on the error path too.
                        imageViewNewSalesIcon.Visibility = ViewStates.Gone;
                        var listsalesOrderdataObject = await new PurchaseOrderBAL().GetPurchaseOrderList(
                            userdata.AuthenticationToken, userdata.ProfileManagerKey, userdata.DefaultCompanyID, currentPageNo);
                        if (listsalesOrderdataObject.IsRequestSuccessful && listsalesOrderdataObject.Data.Table.Count > 0)
                        {
                            tableObject = new List<Table>();
                            foreach (Table data in listsalesOrderdataObject.Data.Table)
                            {
                                // Keeps the part of DocDate before the first 'T', so a value of
                                // the form dateTtime becomes just its date. A value without 'T' is
                                // kept whole, and a null DocDate throws into the catch below.
                                string[] datesplitedobject = data.DocDate.Split('T');
                                data.DocDate = datesplitedobject[0];
                                tableObject.Add(data);
                            }
                            listViewobject.Adapter = new Purshace_Order_listAdapter(tableObject);
                        }
                    }
                    // These run whether or not a user was found, so the icon is visible again
                    // after any attempt made with a connection.
                    progressbar.Hide();
                    imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Without a connection no request is made and the current list stays.
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (System.Exception e)
            {
                progressbar.Hide();
                imageViewNewSalesIcon.Visibility = ViewStates.Visible;
                // Any failure, including a null reply, Data or DocDate, ends here with the
                // exception's message shown as a toast.
                Utility.ShowToasts(e.Message, Context);
            }

        }

        /// <summary>
        /// Replaces the list with the server's matches for the keyword. Unlike the full list, an
        /// empty result here is shown as an empty list.
        /// </summary>
        public async void GetPurchaseOrderListBySearchKeyword(string searchKeyWord)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Activity))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        progressbar.Show();
                        var listsalesOrderdataObject = await new PurchaseOrderBAL().GetPurchaseOrderListBasedOnSearchKey(
                            userdata.AuthenticationToken, userdata.ProfileManagerKey, searchKeyWord, userdata.DefaultCompanyID);
                        // A reply to a search text that has since changed is not shown.
                        if (listsalesOrderdataObject.IsRequestSuccessful && searchKeyWord == AutoCompleteTextViewSearch.Text.Trim())
                        {
                            // tableObject is replaced with the results, none included, so it stays
                            // in step with the adapter set just below.
                            tableObject = new List<Table>();
                            foreach (Table data in listsalesOrderdataObject.Data.Table)
                            {
                                string[] datesplitedobject = data.DocDate.Split('T');
                                data.DocDate = datesplitedobject[0];
                                tableObject.Add(data);
                            }
                            listViewobject.Adapter = new Purshace_Order_listAdapter(tableObject);
                        }
                        // The progress bar is hidden only when a user was found, the same branch
                        // in which it was shown.
                        progressbar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Activity);
                }
            }
            catch (System.Exception e)
            {
                progressbar.Hide();
                Utility.ShowToasts(e.Message, Activity);
            }

        }

        /// <summary>
        /// Signs out on the server. Only on success does it open MainActivity and call
        /// FinishAffinity, which finishes this activity and those below it in the same task. A
        /// failed reply leaves the user where they are, with no message.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        UserInfo signOut = await new AccountBAL().GetSuccessfullLogout(
                            userdata.AuthenticationToken, userdata.ProfileManagerKey);
                        if (signOut.IsRequestSuccessful)
                        {
                            var intent = new Intent(Context, typeof(MainActivity));
                            StartActivity(intent);
                            ((AppCompatActivity)Activity).FinishAffinity();
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception e)
            {
                Utility.ShowToasts(e.Message, Context);
            }
        }
    }
}
