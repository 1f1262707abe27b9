/*
 * Lets the user filter a picklist confirmation by stock point, picker, picklist and customer, then
 * returns the generated data set to the calling activity. At start-up it loads the confirmation
 * context (a manager key and an entity key map) and then fills the stock point spinner. Picking a
 * stock point posts it to the server and, on success, fills the other three spinners. Each spinner
 * choice is posted through a set call whose response entity key goes into one shared field. The
 * generate button sends the latest such key and returns the result as an indented JSON extra on an
 * Ok result before the activity finishes.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using System;
using Android.Support.V7.App;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.Views;
using MelvoBex.ViewModel;

namespace MelvoBex.Activities.PickList
{
    [Activity(Label = "")]
    public class PickListFilter : Activity
    {
        Button buttonGenrateData;
        /// <summary>
        /// getEntityKeyforGenrateData holds the entity key from the most recent successful set call
        /// of any spinner and is the only key the generate call sends; it stays unset until a set
        /// call succeeds.
        /// </summary>
        private string picklistConfirmationKey, pickconfirmationEntityKey, getEntityKeyforGenrateData;
        /// <summary>
        /// Each row list lines up with its string list shifted by one, because the string list
        /// starts with a prompt; spinner position p maps to row p - 1.
        /// </summary>
        List<PickListTable> stockPointListObject, pickedbyListObject, picklistObject, customerlistObject;
        /// <summary>
        /// Display strings bound to the spinners; once filled, index 0 is the prompt text, so each
        /// list has one more entry than its row list.
        /// </summary>
        List<string> stockPointObject, pickedbyObject, pickObject, customerObject;
        Spinner spinner_Stockpoint, spinner_Pickedby, spinner_Picklist, spinner_Customer;
        ArrayAdapter<string> dataAdapterStockPoint, dataAdapterPickedby, dataAdapterPicklist, dataAdapterCustomer;
        /// <summary>
        /// Holds the first data set of the generate response, which is stamped with keys and
        /// serialized as the activity result.
        /// </summary>
        EntityDataSetPicklistConfirmation entityDataSetPicklistConfirmation;
        /// <summary>
        /// Confirmation context from the info call; its ManagerKey and the EntityKey of its first
        /// EntityDataMap entry are passed to every list and set call, so those calls depend on it
        /// being loaded first.
        /// </summary>
        PicklistConfirmation picklistConfirmation;
        LoadingView progressBar;
        /// <summary>
        /// Binds the views, attaches the selection handlers before any adapter exists, and starts
        /// the async info load without waiting for it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.picklist_filter);
            ImageView imgBack = FindViewById<ImageView>(Resource.Id.imgBack);
            spinner_Stockpoint = FindViewById<Spinner>(Resource.Id.spinnerStockpoint);
            spinner_Pickedby = FindViewById<Spinner>(Resource.Id.spinnerPickedby);
            spinner_Picklist = FindViewById<Spinner>(Resource.Id.spinnerPicklist);
            spinner_Customer = FindViewById<Spinner>(Resource.Id.spinnerCustomer);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);



            // Android can report a selection at position 0 when an adapter is assigned; each
            // handler ignores position 0, so assigning an adapter posts nothing to the server.
            spinner_Stockpoint.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_Stockpoint_ItemSelected);
            spinner_Pickedby.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_Pickedby_ItemSelected);
            spinner_Picklist.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_Picklist_ItemSelected);
            spinner_Customer.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_Customer_ItemSelected);

            buttonGenrateData = FindViewById<Button>(Resource.Id.buttonGenrateData);

            // Fire-and-forget: an async void method returns at its first await, so the button and
            // back handlers below are wired while the info request is still in flight.
            GetInfoForPicklistConfirmationData();

            // Generation is allowed only once a real stock point (position above 0) is chosen; the
            // picker, picklist and customer spinners are not checked.
            buttonGenrateData.Click += (c, e) => {
                if (spinner_Stockpoint.SelectedItemPosition > 0)
                {
                    SetGenrateData();
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(this, "Select Stock Point");
                }
            };


            // Finishing without SetResult gives the caller the default canceled result and no data
            // extra.
            imgBack.Click += (c, e) => {
                Finish();
            };
        }


        /// <summary>
        /// Position 0 is the prompt; choosing position 3 takes the row at index 2 and posts its ID,
        /// which on success reloads the other three spinners.
        /// </summary>
        public void spinner_Stockpoint_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (spinner.SelectedItemPosition > 0)
            {
                var getID = stockPointListObject.ElementAt(spinner.SelectedItemPosition - 1).ID;
                SetStockPointlist(getID);
            }
        }

        public void spinner_Pickedby_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (spinner.SelectedItemPosition > 0)
            {
                var getID = pickedbyListObject.ElementAt(spinner.SelectedItemPosition - 1).ID;
                SetPickedbylist(getID);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one passes the row's Picklist text (the same string
        /// shown in the spinner) rather than a numeric ID.
        /// </summary>
        public void spinner_Picklist_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (spinner.SelectedItemPosition > 0)
            {
                var getID = picklistObject.ElementAt(spinner.SelectedItemPosition - 1).Picklist;
                SetPicklist(getID);
            }
        }

        /// <summary>
        /// Posts the row's Code after converting it with Convert.ToInt64, not the row ID used by
        /// the stock point and picker handlers.
        /// </summary>
        public void spinner_Customer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (spinner.SelectedItemPosition > 0)
            {
                var getID = customerlistObject.ElementAt(spinner.SelectedItemPosition - 1).Code;
                SetCustomerlist(Convert.ToInt64(getID));
            }
        }

        //Mobile Get and Set Property//

        public async void GetStockPointList()
        {
            // The row list is emptied first, even when the network check below fails.
            stockPointListObject = new List<PickListTable>();

            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        stockPointObject = new List<string>();
                        // The request is scoped by the confirmation's ManagerKey and the user's
                        // default company, so picklistConfirmation must already hold the info
                        // result; this method is called only after that result arrives.
                        var receivedResult = await new PicklistConfirmationBAL().GetStockPointList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getUserInfo.DefaultCompanyID);

                        // A null Data leaves the spinner with whatever adapter it already had.
                        if (receivedResult.Data != null)
                        {
                            // The rows are kept so the selection handler can map a spinner
                            // position back to a row ID.
                            stockPointListObject = receivedResult.Data.Table;

                            stockPointObject.Add("Select Stock Point");

                            foreach (var item in receivedResult.Data.Table)
                            {
                                stockPointObject.Add(item.Name);
                            }

                            // Assigning a new adapter replaces any earlier list, and the spinner's
                            // selection starts again at the prompt entry.
                            dataAdapterStockPoint = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, stockPointObject);
                            dataAdapterStockPoint.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner_Stockpoint.Adapter = dataAdapterStockPoint;
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Posts the chosen stock point against the confirmation's first entity key. Only on
        /// success are the picker, picklist and customer lists requested, each as a separate
        /// fire-and-forget call, so they run side by side and may finish in any order.
        /// </summary>
        public async void SetStockPointlist(long getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        progressBar.Show();
                        var receivedResult = await new PicklistConfirmationBAL().SetStockPointList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);

                        if (receivedResult.ActionResult.ActionSuccessful)
                        {
                            // The response key replaces whatever an earlier set call stored, and
                            // later set calls overwrite it in turn.
                            getEntityKeyforGenrateData = receivedResult.EntityDataMap[0].EntityKey;
                            // Reloading these lists replaces their adapters, so choosing a new
                            // stock point resets the picker, picklist and customer spinners to
                            // their prompts.
                            GetPickedbyList();
                            GetPickList();
                            GetCustomerList();
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, receivedResult.ActionResult.ActionMessage);
                        }

                        // Hidden after either branch; the three list loads started above do not
                        // use the progress view.
                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                // Without this, an exception thrown after Show would leave the progress view
                // visible.
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Follows the same steps as the stock point list: prompt first, then one name per row,
        /// with the rows kept for position mapping.
        /// </summary>
        public async void GetPickedbyList()
        {
            pickedbyListObject = new List<PickListTable>();

            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        pickedbyObject = new List<string>();
                        // The request carries no stock point ID; this load is started only after a
                        // stock point set call succeeds.
                        var receivedResult = await new PicklistConfirmationBAL().GetPickedbyList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getUserInfo.DefaultCompanyID);

                        if (receivedResult.Data != null)
                        {
                            pickedbyListObject = receivedResult.Data.Table;

                            pickedbyObject.Add("Select Pickedby");

                            foreach (var item in receivedResult.Data.Table)
                            {
                                pickedbyObject.Add(item.Name);
                            }

                            dataAdapterPickedby = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, pickedbyObject);
                            dataAdapterPickedby.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner_Pickedby.Adapter = dataAdapterPickedby;
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Posts the chosen picker ID; a success only refreshes the shared entity key and starts no
        /// further loads.
        /// </summary>
        public async void SetPickedbylist(long getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        progressBar.Show();
                        var receivedResult = await new PicklistConfirmationBAL().SetPickedbyList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);

                        if (receivedResult.ActionResult.ActionSuccessful)
                        {
                            getEntityKeyforGenrateData = receivedResult.EntityDataMap[0].EntityKey;
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, receivedResult.ActionResult.ActionMessage);
                        }

                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Fills the picklist spinner from each row's Picklist text instead of its Name.
        /// </summary>
        public async void GetPickList()
        {
            picklistObject = new List<PickListTable>();

            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        pickObject = new List<string>();
                        var receivedResult = await new PicklistConfirmationBAL().GetPickList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getUserInfo.DefaultCompanyID);

                        if (receivedResult.Data != null)
                        {
                            picklistObject = receivedResult.Data.Table;

                            pickObject.Add("Select Picklist");

                            foreach (var item in receivedResult.Data.Table)
                            {
                                // These strings are what the selection handler sends back, read
                                // from the same rows by position.
                                pickObject.Add(item.Picklist);
                            }

                            dataAdapterPicklist = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, pickObject);
                            dataAdapterPicklist.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner_Picklist.Adapter = dataAdapterPicklist;
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Same steps as the picker set call, but the value sent is the picklist string.
        /// </summary>
        public async void SetPicklist(string getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        progressBar.Show();
                        var receivedResult = await new PicklistConfirmationBAL().SetPickList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);

                        if (receivedResult.ActionResult.ActionSuccessful)
                        {
                            getEntityKeyforGenrateData = receivedResult.EntityDataMap[0].EntityKey;
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, receivedResult.ActionResult.ActionMessage);
                        }

                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Builds the customer spinner from row names, while the selection handler later sends the
        /// row Code.
        /// </summary>
        public async void GetCustomerList()
        {
            customerlistObject = new List<PickListTable>();

            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        customerObject = new List<string>();
                        var receivedResult = await new PicklistConfirmationBAL().GetCustomerList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getUserInfo.DefaultCompanyID);

                        if (receivedResult.Data != null)
                        {
                            customerlistObject = receivedResult.Data.Table;

                            customerObject.Add("Select Customer");

                            foreach (var item in receivedResult.Data.Table)
                            {
                                customerObject.Add(item.Name);
                            }

                            dataAdapterCustomer = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, customerObject);
                            dataAdapterCustomer.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner_Customer.Adapter = dataAdapterCustomer;
                        }
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Posts the customer code as a long; a success only refreshes the shared entity key.
        /// </summary>
        public async void SetCustomerlist(long getID)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        progressBar.Show();
                        var receivedResult = await new PicklistConfirmationBAL().SetCustomerList(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getID, picklistConfirmation.EntityDataMap[0].EntityKey);

                        if (receivedResult.ActionResult.ActionSuccessful)
                        {
                            getEntityKeyforGenrateData = receivedResult.EntityDataMap[0].EntityKey;
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, receivedResult.ActionResult.ActionMessage);
                        }

                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Requests generated data for the entity key left by the latest successful set call; if
        /// only a stock point was set, that is the key from the stock point response.
        /// </summary>
        public async void SetGenrateData()
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        progressBar.Show();
                        var receivedResult = await new PicklistConfirmationBAL().GenrateDataBasedOnSetProperty(getUserInfo.AuthenticationToken, picklistConfirmation.ManagerKey, getEntityKeyforGenrateData);

                        if (receivedResult.ActionResult.ActionSuccessful)
                        {
                            // Only the first data set in the response is used; an exception raised
                            // while reading it lands in the catch below and is shown as a toast.
                            entityDataSetPicklistConfirmation = receivedResult.EntityDataSet[0];

                            // Every CustomEntity113 row is stamped with the same two keys; with 4
                            // rows, all 4 get this ManagerKey and the first EntityDataMap key.
                            for (int i = 0; i < receivedResult.EntityDataSet[0].CustomEntity113.Count; i++)
                            {
                                entityDataSetPicklistConfirmation.CustomEntity113[i].ConfirmationManagerKey = picklistConfirmation.ManagerKey;
                                entityDataSetPicklistConfirmation.CustomEntity113[i].ConfirmationEntityKey = picklistConfirmation.EntityDataMap[0].EntityKey;
                            }
                            Intent dataIntent = new Intent();
                            // The caller reads the result under the extra key GetgenerateData as
                            // indented JSON text.
                            dataIntent.PutExtra("GetgenerateData", JsonConvert.SerializeObject(entityDataSetPicklistConfirmation, Formatting.Indented));
                            SetResult(Result.Ok, dataIntent);

                            // Finish runs before the progress view is hidden below; that hide
                            // still executes on the finishing activity.
                            Finish();
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(this, receivedResult.ActionResult.ActionMessage);
                        }

                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// First link of the chain: loads the confirmation context using the user's
        /// ProfileManagerKey and company, then starts the stock point load. A new empty
        /// PicklistConfirmation is assigned up front, so the field is non-null even if the request
        /// fails.
        /// </summary>
        public async void GetInfoForPicklistConfirmationData()
        {
            picklistConfirmation = new PicklistConfirmation();

            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    progressBar.Show();
                    var getUserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (getUserInfo != null)
                    {
                        var receivedResult = await new PicklistConfirmationBAL().GetInfoForPicklistConfirmation(getUserInfo.AuthenticationToken, getUserInfo.ProfileManagerKey, getUserInfo.DefaultCompanyID);

                        // A null result leaves the empty object in place, and no spinner gets
                        // filled.
                        if (receivedResult != null)
                        {
                            picklistConfirmation = receivedResult;
                            // Not awaited, so the progress view below hides as soon as the info
                            // call returns, while the stock point list may still be loading.
                            GetStockPointList();
                        }
                    }

                    // Hidden even when no user is logged in, because Show runs before the user
                    // check.
                    progressBar.Hide();
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }
    }
}
