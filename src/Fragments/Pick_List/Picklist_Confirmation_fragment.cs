/*
 * Lets a user find picklist confirmation rows, open one for detail, and save the confirmation
 * before moving on to dispatch. The search button opens a filter screen whose JSON result (request
 * code 1) fills the list and shows a Next button. Tapping a row records that row's confirmation
 * keys and opens a detail screen; its return (request code 2) marks the row as having a picklist
 * and turns the button into Save. Save sends the keys recorded at the last row tap, and saveFlag
 * decides whether Next asks before leaving for dispatch. The action bar view built here offers a
 * home shortcut and a logout confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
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
    public class Picklist_Confirmation_fragment : Fragment
    {
        ListView listViewobject;
        Button buttonSearch;
        Button button_submit;
        /// <summary>
        /// Rows currently bound to the list. Row taps index into it and the detail result updates
        /// it in place, so it must stay in the same order as the adapter.
        /// </summary>
        List<CustomEntity113> genrateDataListObject = new List<CustomEntity113>();
        PicklistConfirmation picklistConfirmation;
        EntityDataSetPicklistConfirmation entityDataSetPicklistConfirmation;
        TextView textViewNodatafound;
        TextView textViewMessage;
        MelvoBex.Views.LoadingView progressBar;
        /// <summary>
        /// Set to 0 after a fresh filter result and to 1 after returning from the detail screen.
        /// Next asks for confirmation only while it is 0.
        /// </summary>
        int saveFlag;
        /// <summary>
        /// Keys of the row tapped last, sent by Save. Both stay empty until a row is tapped.
        /// </summary>
        string confirmmanagerKey = string.Empty;
        string confirmEntityKey = string.Empty;
		public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PicklistComfirmation_fragment, container, false);
            listViewobject = view.FindViewById<ListView>(Resource.Id.myListView);
            listViewobject.ItemClick += listViewobject_ItemClicked;
            buttonSearch = (Button)view.FindViewById(Resource.Id.btnSearchText);
            button_submit = (Button)view.FindViewById(Resource.Id.buttonSubmit);
            progressBar = (MelvoBex.Views.LoadingView)view.FindViewById(Resource.Id.loadingView);
            textViewNodatafound = (TextView)view.FindViewById(Resource.Id.textViewalertMessage);
            // The submit button stays hidden until a filter result with at least one row arrives.
            button_submit.Visibility = ViewStates.Gone;
            textViewMessage = (TextView)view.FindViewById(Resource.Id.textViewMessage);
            textViewMessage.Visibility = ViewStates.Visible;
            buttonSearch.Click += delegate (object c, EventArgs e) {
                var intent = new Android.Content.Intent(Activity, typeof(MelvoBex.Activities.PickList.PickListFilter));
                // Request code 1 is matched in OnActivityResult to read the filter result.
                StartActivityForResult(intent, 1);
            };

            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            button_submit.Click += delegate(object c,EventArgs e) {
                // One button serves two steps, told apart by its caption: Next leaves for dispatch
                // and Save submits the confirmation.
                if(button_submit.Text == "Next"){
                    
                    // saveFlag 0 means no detail screen has been returned from since the last
                    // filter result, so the user is asked before leaving.
                    if(saveFlag == 0) {
                        var alertBuilder = new Android.App.AlertDialog.Builder(Activity);
                        var alert = alertBuilder.Create();
                        alert.SetMessage("do you want to move on Dispatch section without complete Picklist confirmation request.");
                        alert.SetButton("Yes", (ev, e1) =>
                        {
                            var intent = new Android.Content.Intent(Activity, typeof(MelvoBex.Activities.Dispatch.AddNewDispatchItem));
                            StartActivity(intent);
                        });

                        // No does nothing beyond the dialog closing, so the user stays on this
                        // screen.
                        alert.SetButton2("No", (ex, e1) =>
                        {
                        });

                        alert.Show();
                    } else {
                        var intent = new Android.Content.Intent(Activity, typeof(MelvoBex.Activities.Dispatch.AddNewDispatchItem));
                        StartActivity(intent);
                    }
                } else if(button_submit.Text == "Save") {
                    // Uses the keys captured by the last row tap, which need not be the row the
                    // user is looking at.
                    SetSaveCall(confirmmanagerKey, confirmEntityKey);
                }
            };

            return view;
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 1)
            {
                if (data != null)
                {
                    // The filter screen returns its rows as JSON under GetgenerateData. A null
                    // data intent leaves the list untouched.
                    entityDataSetPicklistConfirmation = JsonConvert.DeserializeObject<EntityDataSetPicklistConfirmation>(data.GetStringExtra("GetgenerateData"));
                    genrateDataListObject = entityDataSetPicklistConfirmation.CustomEntity113;
                    listViewobject.Adapter = new MelvoBex.Adapters.Picklist_confirmation_list_Adapter(genrateDataListObject);
                    // A zero count shows the no-data text and hides the button. Otherwise the flow
                    // restarts at Next with saveFlag 0.
                    if (listViewobject.Adapter.Count > 0)
                    {
                        textViewMessage.Visibility = ViewStates.Gone;
                        button_submit.Visibility = ViewStates.Visible;
                        button_submit.Text = "Next";
                        saveFlag = 0;
                    }
                    else
                    {
                        button_submit.Visibility = ViewStates.Gone;
                        textViewNodatafound.Visibility = ViewStates.Visible;
                        textViewMessage.Visibility = ViewStates.Gone;
                    }
                }
            }
            else if (requestCode == 2)
            {
                if (data != null)
                {
                    // The detail screen returns the ID of the handled row as text.
                    string itemID = data.GetStringExtra("ItemID");
                    foreach (var item in genrateDataListObject) {
                        // The text is compared as a double because the IDs are doubles. For
                        // example, ItemID "42" marks every row whose ID is 42.0. Text that is not
                        // a number throws FormatException.
                        if (item.ID == Convert.ToDouble(itemID)) {
                            item.IsPicklistCreated = true;
                        }
                    }
                    // The adapter is rebuilt so the changed IsPicklistCreated flag is redrawn, and
                    // the button then switches to Save with saveFlag 1.
                    listViewobject.Adapter = new MelvoBex.Adapters.Picklist_confirmation_list_Adapter(genrateDataListObject);
                    if (listViewobject.Adapter.Count > 0)
                    {
                        textViewMessage.Visibility = ViewStates.Gone;
                        button_submit.Visibility = ViewStates.Visible;
                        button_submit.Text = "Save";
                        saveFlag = 1;
                    }
                    else
                    {
                        button_submit.Visibility = ViewStates.Gone;
                        textViewNodatafound.Visibility = ViewStates.Visible;
                        textViewMessage.Visibility = ViewStates.Gone;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the tapped row into a fresh entity, keeps its confirmation keys for a later Save,
        /// and opens the detail screen with request code 2.
        /// </summary>
        public void listViewobject_ItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            CustomEntity113 confirmationDetail = new CustomEntity113();
            // The adapter's row id is used as an index into genrateDataListObject, so it must
            // equal the row position; for example, the third row needs id 2.
            var id = System.Convert.ToInt32(e.Id);
            double pickListid = genrateDataListObject.ElementAt(id).ID;
            // Scans for rows sharing the tapped ID. If several match, the copied fields and the
            // keys come from the last one.
            foreach (var item in genrateDataListObject)
            {
                if (pickListid == item.ID)
                {
                    confirmationDetail.ID = item.ID;
                    confirmationDetail.DocName = item.DocName;
                    confirmationDetail.DocDate = item.DocDate;
                    confirmationDetail.SaleOrder = item.SaleOrder;
                    confirmationDetail.CustomerCode = item.CustomerCode;
                    confirmationDetail.CustomerName = item.CustomerName;
                    confirmationDetail.ItemCode = item.ItemCode;
                    confirmationDetail.ItemName = item.ItemName;
                    confirmationDetail.ItemDescription = item.ItemDescription;
                    confirmationDetail.SOQty = item.SOQty;
                    confirmationDetail.Qty = item.Qty;
                    confirmationDetail.ConfirmedQty = item.ConfirmedQty;
                    confirmationDetail.TotalCancelQty = item.TotalCancelQty;
                    confirmationDetail.IsFocApplicable = item.IsFocApplicable;
                    confirmationDetail.IsPicklistCreated = item.IsPicklistCreated;
                    confirmationDetail.CancellationRemarks = item.CancellationRemarks;
                    confirmationDetail.CancellationType = item.CancellationType;
                    confirmationDetail.GUID = item.GUID;
                    confirmEntityKey = item.ConfirmationEntityKey;
                    confirmmanagerKey = item.ConfirmationManagerKey;
                }
            }
            // Indented formatting only adds whitespace to the JSON passed to the detail screen.
            var confirmationJson = JsonConvert.SerializeObject(confirmationDetail, Newtonsoft.Json.Formatting.Indented);
            var intent = new Android.Content.Intent(Activity, typeof(MelvoBex.Activities.Pick_List.Picklist_ConfirmationDetails_withFilter));
            intent.PutExtra("GetMaterialListbyView", confirmationJson);
            intent.PutExtra("GetConfirmationDetail", "GetConfirmationDetail");
            intent.PutExtra("ManagerKeyforconfirmList", confirmmanagerKey);
            intent.PutExtra("ParentGUidforconfirmList", confirmEntityKey);
            // Request code 2 routes the detail screen's answer to the branch in OnActivityResult
            // that marks the row.
            StartActivityForResult(intent, requestCode: 2);
        }

        /// <summary>
        /// Builds the custom action bar: a title, a left icon that opens the home screen, and a
        /// right icon that asks before logging out.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater inflater = LayoutInflater.From(Activity);
            View customView = inflater.Inflate(Resource.Layout.customiseLayout, null);
            TextView textViewTitle = customView.FindViewById<TextView>(Resource.Id.customHeaderTextView);
            ImageView imageViewLeft = customView.FindViewById<ImageView>(Resource.Id.imageviewOne);
            ImageView imageViewRight = customView.FindViewById<ImageView>(Resource.Id.imageviewThree);
            textViewTitle.Text = "Picklist Confirmation";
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

        public async void GetInfoForPicklistConfirmationData()
        {
            picklistConfirmation = new PicklistConfirmation();
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userInfo != null)
                    {
                        PicklistConfirmation picklistConfirmationdata = await new PicklistConfirmationBAL().GetInfoForPicklistConfirmation(userInfo.AuthenticationToken, userInfo.ProfileManagerKey, userInfo.DefaultCompanyID);
                        if (picklistConfirmationdata != null)
                        {
                            picklistConfirmation = picklistConfirmationdata;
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

        /// <summary>
        /// Logs out on the server. Only when the reply reports success does it start MainActivity
        /// and finish this activity and those beneath it with the same affinity, so Back cannot
        /// return to the logged-in screens. Exceptions are shown as a toast with their message.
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

        /// <summary>
        /// Submits the confirmation identified by the manager key and entity GUID. Success is
        /// announced only when the reply also carries an EntityDataMap; a failed action shows the
        /// server's ActionMessage instead.
        /// </summary>
        public async void SetSaveCall(string managerKey,string entityGUID) {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    UserInfo userInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userInfo != null)
                    {
                        progressBar.Show();
                        SetPropertyPicklistConfirmation data = await new PicklistConfirmationBAL().SetSaveCall(userInfo.AuthenticationToken,managerKey,entityGUID);
                        if (data.ActionResult.ActionSuccessful)
                        {
                            if (data.EntityDataMap != null)
                            {
                                var alertBuilder = new AlertDialog.Builder(Context);
                                var alert = alertBuilder.Create();
                                alert.SetMessage("PickList Confirmation successfully submit.");
                                alert.SetButton("OK", (ev, e1) =>
                                {
                                    // The caption goes back to Next while saveFlag stays 1, so the
                                    // next tap goes straight to dispatch.
                                    button_submit.Text = "Next";
                                });
                                alert.Show();
                            }
                        }
                        else
                        {
                            AlertDialogManager.ShowAlertDialog(Context, data.ActionResult.ActionMessage);
                        }
                    }
                    progressBar.Hide();
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception e)
            {
                // Hides the loading view so that an exception from the request does not leave it
                // showing.
                progressBar.Hide();
                Utility.ShowToasts(e.Message, Context);
            }
        }
    }
}
