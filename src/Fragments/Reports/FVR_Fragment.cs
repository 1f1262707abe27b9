/*
 * Shows a report screen where the user picks a customer from a spinner, the choice is sent to a
 * server-side report object, and a Generate button fetches rows into a list with credit and due
 * totals. On view creation GetInfoForFVRData fetches the report object into picklistConfirmation
 * and only then calls GetCustomerList, whose request needs that object's ManagerKey. Every later
 * request also reads ManagerKey and the first EntityDataMap entry's EntityKey. Picking a customer
 * calls SetCustomerlist, which on success chains to SetDateRange. Each network method checks
 * connectivity and the last logged user first, and reports failures as toasts or alert dialogs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using MelvoBex.Models;
using Android.Content.PM;
using Android.Views.InputMethods;
using MelvoBex.Utils;
using MelvoBex.Views;
using MelvoBex.ViewModel;
using System.Net.Http.Headers;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Support.V7.View.Menu;
using Android.Text;
using Java.Lang;
using MelvoBex.Adapters;

namespace MelvoBex.Fragments.Reports
{
    public class FVR_Fragment :  Android.App.Fragment
    {
        ListView listViewobject;
        Button buttonGenrateData;
        /// <summary>
        /// Report object returned by the server; its ManagerKey and EntityDataMap are sent back
        /// with every later request. GetInfoForFVRData replaces it with a fresh empty instance each
        /// time it starts.
        /// </summary>
        PicklistConfirmation picklistConfirmation;
        EntityDataSetPicklistConfirmation entityDataSetPicklistConfirmation;
        TextView textViewNodatafound, textViewMessage, textviewCreditAmount, textviewDueAmount;
        Spinner spinnerCustomer;
        /// <summary>
        /// Customer rows in server order; spinner position p maps to index p - 1 here, because
        /// position 0 holds the prompt.
        /// </summary>
        List<PickListTable> customerListObject;
        /// <summary>
        /// Spinner labels: the "Select Customer" prompt followed by each customer name, so this
        /// list is one item longer than customerListObject.
        /// </summary>
        List<string> customerObject;
        LoadingView progressBar;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Reports_FVR, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.list);
            buttonGenrateData = (Button)view.FindViewById(Resource.Id.buttonGenerate);
            textViewNodatafound = (TextView)view.FindViewById(Resource.Id.textViewNodatafound);
            textViewMessage = (TextView)view.FindViewById(Resource.Id.textViewMessage);
            textviewCreditAmount = (TextView)view.FindViewById(Resource.Id.textviewCreditAmount);
            textviewDueAmount = (TextView)view.FindViewById(Resource.Id.textviewDueAmount);
            // The message stays visible until SetGenerateData sends its request.
            textViewMessage.Visibility = ViewStates.Visible;
            spinnerCustomer = (Spinner)view.FindViewById(Resource.Id.customerSpinner);
            // Android can raise ItemSelected for the initial position when an adapter is attached;
            // the handler ignores position 0, so that sends no request.
            spinnerCustomer.ItemSelected += spinnerCustomer_ItemSelected;
            progressBar = (LoadingView)view.FindViewById(Resource.Id.loadingOverlayView1);

            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            // The async void method returns at its first await, so the view is returned before the
            // report object and the customer list arrive.
            GetInfoForFVRData();

            // SetGenerateData reads picklistConfirmation, so its request depends on
            // GetInfoForFVRData having filled that field.
            buttonGenrateData.Click += delegate
            {
                SetGenerateData();
            };
            return view;
        }
        public void spinnerCustomer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            // Position 0 is the prompt and triggers nothing; selecting position 3, for example,
            // reads customerListObject[2].
            if (spinner.SelectedItemPosition > 0)
            {
                // Code is converted through its string form to a long, which becomes the customer
                // ID sent to the server.
                string code = Convert.ToString(customerListObject.ElementAt(spinner.SelectedItemPosition - 1).Code);
                SetCustomerlist(Convert.ToInt64(code));
            }
        }

        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            View customView = layoutInflater.Inflate(Resource.Layout.custom_action_bar, null);
            TextView textViewTitle = customView.FindViewById<TextView>(Resource.Id.txtTitle);
            ImageView backImage = customView.FindViewById<ImageView>(Resource.Id.backimg);
            textViewTitle.Text = "forward View Report";
            ImageView logoutImage = customView.FindViewById<ImageView>(Resource.Id.logoutimg);
            backImage.Visibility = ViewStates.Visible;
            backImage.Click += delegate
            {
                // Opens the home activity as a new screen; the current activity is not finished.
                Intent intent = new Intent(Activity, typeof(MelvoBex.Activities.Login.HomeActivity));
                StartActivity(intent);
            };
            logoutImage.Click += delegate
            {
                // Logout happens only from the OK button; Cancel's empty handler just lets the
                // dialog close.
                Android.App.AlertDialog.Builder alertDiag = new Android.App.AlertDialog.Builder(Context);
                Android.App.AlertDialog alert = alertDiag.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (s, ev) =>
                {
                    SuccessfullLogout();
                });
                alert.SetButton2("Cancel", (s, ev) =>
                {

                });
                alert.Show();
            };
            return customView;
        }

        public async void GetInfoForFVRData()
        {
            // Reset before the request so later calls find a non-null object, though its fields
            // stay unset until a non-null reply replaces it.
            picklistConfirmation = new PicklistConfirmation();
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        // The local variable shadows the field; the field is assigned only when
                        // the reply is non-null, so a null reply leaves the empty instance created
                        // above.
                        PicklistConfirmation picklistConfirmation = await new ReportBAL().GetInfoForFVRReport(userinfo.AuthenticationToken, userinfo.ProfileManagerKey, userinfo.DefaultCompanyID);
                        if (picklistConfirmation != null)
                        {
                            this.picklistConfirmation = picklistConfirmation;
                            // Called only after a successful load, because the customer request
                            // sends this object's ManagerKey.
                            GetCustomerList();
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        public async void GetCustomerList()
        {
            customerListObject = new List<PickListTable>();
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        customerObject = new List<string>();
                        // Sends the report object's ManagerKey, not the user's ProfileManagerKey
                        // used by the first request.
                        SaleOrderListforNewPickList saleOrderObject = await new ReportBAL().GetCustomerList(userinfo.AuthenticationToken, picklistConfirmation.ManagerKey, userinfo.DefaultCompanyID);

                        // On failure or with zero rows, no adapter is set and customerListObject
                        // stays empty.
                        if (saleOrderObject.IsRequestSuccessful && saleOrderObject.Data.Table.Count > 0)
                        {
                            customerListObject = saleOrderObject.Data.Table;
                            customerObject.Add("Select Customer");
                            foreach (PickListTable d in saleOrderObject.Data.Table)
                            {
                                customerObject.Add(d.Name);
                            }

                            ArrayAdapter<string> dataAdapter = new ArrayAdapter<string>(
                               Context, Android.Resource.Layout.SimpleSpinnerItem, customerObject);
                            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinnerCustomer.Adapter = dataAdapter;
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        public async void SetCustomerlist(long getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        // The overlay is hidden on both the success and failure branches, and
                        // again in the catch.
                        progressBar.Show();
                        // EntityDataMap needs at least one entry; its first EntityKey names the
                        // report entity that receives the customer.
                        SetPropertyPicklistConfirmation setpropertyResult = await new ReportBAL().SetCustomerList(userinfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);
                        if (setpropertyResult.ActionResult.ActionSuccessful)
                        {
                            // Sent only after the customer is accepted. The call is not awaited,
                            // so the overlay below is hidden while this request may still run; a
                            // failure there shows its own alert.
                            SetDateRange(6);
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(Context, setpropertyResult.ActionResult.ActionMessage);
                        }
                        progressBar.Hide();
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        /// <summary>
        /// getID is forwarded unchanged to the server. Success is silent, and only a failed action
        /// shows its message.
        /// </summary>
        public async void SetDateRange(long getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        SetPropertyPicklistConfirmation setpropertyResult = await new ReportBAL().SetDateRange(userinfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);

                        if (!setpropertyResult.ActionResult.ActionSuccessful)
                        {
                            AlertDialogManager.ShowAlertDialog(Context, setpropertyResult.ActionResult.ActionMessage);
                        }
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        public async void SetGenerateData()
        {
            try
            {
                double totalAmt = 0;
                double dueAmt = 0;
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        progressBar.Show();
                        // Hides the initial message as soon as a request starts, whatever its
                        // outcome.
                        textViewMessage.Visibility = ViewStates.Gone;
                        // Only the manager and entity keys go with this request; the customer and
                        // date range were sent by the earlier calls on the same entity.
                        SetPropertyPicklistConfirmation setpropertyResult = await new ReportBAL().SetGenerateData(userinfo.AuthenticationToken, picklistConfirmation.ManagerKey, picklistConfirmation.EntityDataMap[0].EntityKey);
                        if (setpropertyResult.ActionResult.ActionSuccessful)
                        {
                            // With zero rows the totals read 0, the list is emptied and the no-data
                            // view is shown.
                            textViewNodatafound.Visibility = setpropertyResult.EntityDataSet[0].CustomEntity181.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                            // Kept in a field so the totals and the list adapter read the same
                            // result set.
                            entityDataSetPicklistConfirmation = setpropertyResult.EntityDataSet[0];
                            // The server sends amounts with a '.' decimal point, whatever the
                            // device's locale.
                            foreach (CustomEntity181 custom in entityDataSetPicklistConfirmation.CustomEntity181)
                            {
                                // Example: rows with UnAdjustedAmount "10.5" and "4" give a credit
                                // total of 14.5. BalanceAmount is summed the same way into the due
                                // total.
                                totalAmt = totalAmt + Convert.ToDouble(custom.UnAdjustedAmount, CultureInfo.InvariantCulture);
                                dueAmt = dueAmt + Convert.ToDouble(custom.BalanceAmount, CultureInfo.InvariantCulture);
                            }
                            textviewCreditAmount.Text = Convert.ToString(totalAmt);
                            textviewDueAmount.Text = Convert.ToString(dueAmt);
                            // A new adapter replaces the list on each successful generate, so rows
                            // from an earlier run are not kept.
                            listViewobject.Adapter = new FVR_report_listItem_adapter(entityDataSetPicklistConfirmation.CustomEntity181);
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(Context, setpropertyResult.ActionResult.ActionMessage);
                        }
                        progressBar.Hide();
                    }

                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                // The overlay is hidden here as well, since an exception skips the Hide call
                // inside the try.
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, Context);
            }
        }

        /// <summary>
        /// Asks the server to end the session with the user's token and profile key; the app leaves
        /// this screen only on a successful reply.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        UserInfo userInfo = await new AccountBAL().GetSuccessfullLogout(user.AuthenticationToken, user.ProfileManagerKey);
                        if (userInfo.IsRequestSuccessful)
                        {
                            Intent intent = new Intent(Context, typeof(MainActivity));
                            StartActivity(intent);
                            // FinishAffinity closes this activity and those beneath it in the task
                            // with the same affinity, so Back cannot return to the report screens.
                            Activity.FinishAffinity();
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (System.Exception ex)
            {
                Utility.ShowToasts(ex.Message, Context);
            }
        }
    }
}
