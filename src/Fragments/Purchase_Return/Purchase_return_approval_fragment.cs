/*
 * Lets the user pick a distributor, generate the purchase return lines awaiting approval, and open
 * one line in a detail screen. Creating the view loads header info whose ManagerKey and first
 * EntityDataMap key every later call reuses; a reply with entries chains into loading the
 * distributor list. Choosing a spinner entry sends that distributor to the server, which returns
 * the entity key that Generate needs. Generate fills the list from the first returned data set. A
 * row click copies that line into a new object and passes it as JSON, with the keys, to
 * purchaseReturnApprovelDetail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Purchase_Return_Approvel;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MelvoBex.Views;
using Newtonsoft.Json;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;

namespace MelvoBex.Fragments.Purchase_Return
{
    public class purchase_return_approval_fragment : Fragment
    {
        private Button buttonGenrateData;
        /// <summary>
        /// getEntityKeyforGenrateData holds the key returned for the chosen distributor. It is null
        /// until the server accepts a choice, and it is reset to null at the start of each new
        /// choice.
        /// </summary>
        private string picklistConfirmationKey, pickconfirmationEntityKey, getEntityKeyforGenrateData;
        /// <summary>
        /// distributorListObject holds the server rows and distributorObject the spinner labels.
        /// The labels carry a prompt at index 0, so spinner position p maps to row p - 1.
        /// </summary>
        private List<PickListTable> distributorListObject;
        private List<string> distributorObject;
        private Spinner spinner_Distributor;
        private ArrayAdapter<string> dataAdapterDistributor;
        private LoadingView progressBar;
        private NewSaleOrder newPurchaseReturnApproval;
        private TextView textViewMessage, textViewNodatafound;
        /// <summary>
        /// Header info from the first request; its ManagerKey and EntityDataMap[0].EntityKey are
        /// passed to each later request and to the detail screen.
        /// </summary>
        NewSaleOrder newPurchaseReturnApprovalObject;
        /// <summary>
        /// The data set shown in the list; row clicks index into its CustomEntity29 rows.
        /// </summary>
        EntityDataSetPurchaseReturnApproval entityDataSetPurchaseReturnApproval;
        ListView listViewObject;
        int listitemTotalHeight;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_purchase_return_approval, container, false);
            spinner_Distributor = (Spinner)view.FindViewById(Resource.Id.spinnerDistributor);
            progressBar = view.FindViewById<LoadingView>(Resource.Id.loading_view);
            spinner_Distributor.ItemSelected += spinner_Distributor_ItemSelected;
            textViewMessage = (TextView)view.FindViewById(Resource.Id.textmessage);
            textViewNodatafound = (TextView)view.FindViewById(Resource.Id.nodata_found);
            buttonGenrateData = (Button)view.FindViewById(Resource.Id.BtnGenrateData);
            listViewObject = (ListView)view.FindViewById(Resource.Id.listView1);
            listViewObject.ItemClick += listViewObject_ItemClick; ;
            ((AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            // Starts the chain of header info and then distributor list without awaiting it, so
            // the spinner fills in after the view is returned.
            GetInfoForNewPurchaseReturnApproval();
            buttonGenrateData.Click += (object c, EventArgs e) =>
            {
                // Generating requires a real distributor that the server has taken, so only
                // positions above the prompt at 0 with a set key proceed.
                if (spinner_Distributor.SelectedItemPosition > 0 && getEntityKeyforGenrateData != null)
                {
                    SetGenrateData();
                }
                else
                {
                    AlertDialogManager.ShowAlertDialog(Context, "Select Distributor");
                }
            };
            return view;
        }
        /// <summary>
        /// Builds the action bar view with a fixed title and a logout icon that asks for
        /// confirmation before calling SuccessfullLogout; Cancel only closes the dialog.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater inflater = LayoutInflater.From(Context);
            View v = inflater.Inflate(Resource.Layout.layout_actionbar
, null);
            TextView imgtitlename = v.FindViewById<TextView>(Resource.Id.title_textview);
            ImageView signoutuser = v.FindViewById<ImageView>(Resource.Id.signout_user_login);
            signoutuser.Click += (c, e) =>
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
            imgtitlename.Text = "Purchase Return Approval";
            return v;
        }
        /// <summary>
        /// Position 0 is the prompt, so selecting it sends nothing, including the selection a
        /// freshly set adapter can report. For labels [prompt, A, B], choosing position 2 sends B's
        /// ID.
        /// </summary>
        public void spinner_Distributor_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            if (spinner.SelectedItemPosition > 0)
            {
                long token = distributorListObject.ElementAt(spinner.SelectedItemPosition - 1).ID;
                SetDistributorlist(token);
            }
        }
        /// <summary>
        /// Fetches the header info. The distributor list is requested only when the reply succeeds
        /// and has at least one EntityDataMap entry; otherwise the spinner stays empty.
        /// </summary>
        public async void GetInfoForNewPurchaseReturnApproval()
        {
            newPurchaseReturnApproval = new NewSaleOrder();
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        textViewMessage.Visibility = ViewStates.Visible;
                        textViewNodatafound.Visibility = ViewStates.Gone;
                        // Set to an empty object before the await, and replaced only by a
                        // successful reply that has entries.
                        newPurchaseReturnApprovalObject = new NewSaleOrder();
                        NewSaleOrder loadMaterialItemList = await new PurchaseReturnApprovalBAL().GetInfoForNewPurchaseReturnApproval(
                            userdata.AuthenticationToken, userdata.ProfileManagerKey, userdata.DefaultCompanyID);
                        if (loadMaterialItemList.IsRequestSuccessful)
                        {
                            if (loadMaterialItemList.EntityDataMap.Count > 0)
                            {
                                newPurchaseReturnApprovalObject = loadMaterialItemList;
                                GetDistributorList();
                            }
                        }
                    }
                }
                else
                {
                    // Without a connection nothing is loaded, and the spinner stays empty until
                    // the view is created again.
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception e)
            {
                // Any failure shows a fixed message rather than the exception text.
                Utility.ShowToasts("something went wrong", Context);
            }
        }
        /// <summary>
        /// Uses the ManagerKey from the header info, so it must run after
        /// GetInfoForNewPurchaseReturnApproval has stored a reply. The spinner adapter is replaced
        /// only when the reply has Data; a null Data leaves the previous spinner contents.
        /// </summary>
        public async void GetDistributorList()
        {
            distributorListObject = new List<PickListTable>();
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        distributorObject = new List<string>();
                        SaleOrderListforNewPickList loadMaterialItemList = await new PurchaseReturnApprovalBAL().GetDistributorList(
                            userdata.AuthenticationToken, newPurchaseReturnApprovalObject.ManagerKey, userdata.DefaultCompanyID);
                        if (loadMaterialItemList.Data != null)
                        {
                            distributorListObject = loadMaterialItemList.Data.Table;
                            // The prompt goes first, so each server row sits one position later in
                            // the spinner than in distributorListObject.
                            distributorObject.Add("Select Distributor");
                            foreach (PickListTable data in loadMaterialItemList.Data.Table)
                            {
                                distributorObject.Add(data.Name);
                            }
                            dataAdapterDistributor = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, distributorObject);
                            dataAdapterDistributor.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                            spinner_Distributor.Adapter = dataAdapterDistributor;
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
        /// Sends the distributor's ID with the header's ManagerKey and first entity key. On success
        /// it stores the first returned entity key for Generate; otherwise it shows the server's
        /// message and leaves the key null.
        /// </summary>
        public async void SetDistributorlist(long getID)
        {
            // Until the server takes this distributor, Generate has no key to send.
            getEntityKeyforGenrateData = null;
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        SetPropertyPicklistConfirmation setPicklistConfirmation = await new PurchaseReturnApprovalBAL().SetDistributorList(
                            userdata.AuthenticationToken, newPurchaseReturnApprovalObject.ManagerKey, getID, newPurchaseReturnApprovalObject.EntityDataMap[0].EntityKey);
                        if (setPicklistConfirmation.ActionResult.ActionSuccessful)
                        {
                            // Only the first EntityDataMap entry of the reply is read; an empty
                            // map throws into the catch below.
                            getEntityKeyforGenrateData = setPicklistConfirmation.EntityDataMap[0].EntityKey;
                        }
                        else 
                        {
                            AlertDialogManager.ShowAlertDialog(Context, setPicklistConfirmation.ActionResult.ActionMessage);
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
                progressBar.Hide();
                Utility.ShowToasts(e.Message, Context);
            }
        }
        /// <summary>
        /// Requests the approval lines for the stored entity key. On success the list shows the
        /// CustomEntity29 rows of the first data set, and a success with no rows shows the no-data
        /// text instead.
        /// </summary>
        public async void SetGenrateData()
        {
            try
            {
                if (Utility.IsNetworkAvailable(Context))
                {
                    var userdata = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userdata != null)
                    {
                        progressBar.Show();
                        // The hint text is hidden once a generate request starts; only
                        // GetInfoForNewPurchaseReturnApproval makes it visible again.
                        textViewMessage.Visibility = ViewStates.Gone;
                        SetPropertyPurchaseReturnApproval setGenrateData = await new PurchaseReturnApprovalBAL().GenrateDataforPurchaseReturnApproval(
                            userdata.AuthenticationToken, newPurchaseReturnApprovalObject.ManagerKey, getEntityKeyforGenrateData);
                        if (setGenrateData.ActionResult.ActionSuccessful)
                        {
                            textViewNodatafound.Visibility = ViewStates.Gone;
                            // The data set is replaced before the adapter is, so row clicks index
                            // the set being shown.
                            entityDataSetPurchaseReturnApproval = setGenrateData.EntityDataSet[0];
                            listViewObject.Adapter = null;
                            listViewObject.Adapter = new Purchase_return_Approval_list_Adapter(entityDataSetPurchaseReturnApproval.CustomEntity29);
                            if (listViewObject.Adapter.Count <= 0)
                            {
                                textViewNodatafound.Visibility = ViewStates.Visible;
                            }
                        }
                        else 
                        {
                            AlertDialogManager.ShowAlertDialog(Context, setGenrateData.ActionResult.ActionMessage);
                        }
                        // Hidden after both the success and the failure branch; the catch below
                        // hides it too.
                        progressBar.Hide();
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception k)
            {
                // Any failure, including an empty EntityDataSet, hides the bar and shows a fixed
                // message.
                progressBar.Hide();
                Utility.ShowToasts("something went wrong", Context);
            }
        }
        /// <summary>
        /// Finds the clicked line by using the click's row id as an index into CustomEntity29. It
        /// then copies the listed fields of every row with that ID into a new object, so with
        /// duplicate IDs the last match wins, and fields not listed stay at their defaults.
        /// </summary>
        public void listViewObject_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            CustomEntity29 purchaseReturnApprovalDetailsdesp = new CustomEntity29();
            string getID = Convert.ToString(entityDataSetPurchaseReturnApproval.CustomEntity29.ElementAt(Convert.ToInt32(e.Id)).ID);
            foreach (CustomEntity29 data in entityDataSetPurchaseReturnApproval.CustomEntity29)
            {
                if (getID == Convert.ToString(data.ID))
                {
                    purchaseReturnApprovalDetailsdesp.DocName = data.DocName;
                    purchaseReturnApprovalDetailsdesp.DocDate = data.DocDate;
                    purchaseReturnApprovalDetailsdesp.Material = data.Material;
                    purchaseReturnApprovalDetailsdesp.MaterialDescription = data.MaterialDescription;
                    purchaseReturnApprovalDetailsdesp.UOM = data.UOM;
                    purchaseReturnApprovalDetailsdesp.ApprovedQty = data.ApprovedQty;
                    purchaseReturnApprovalDetailsdesp.Approve = data.Approve;
                    purchaseReturnApprovalDetailsdesp.ReturnedQty = data.ReturnedQty;
                    purchaseReturnApprovalDetailsdesp.ReturnRate = data.ReturnRate;
                    purchaseReturnApprovalDetailsdesp.SupplierInvoiceNo = data.SupplierInvoiceNo;
                    purchaseReturnApprovalDetailsdesp.GUID = data.GUID;
                    purchaseReturnApprovalDetailsdesp.RejectedQty = data.RejectedQty;
                    purchaseReturnApprovalDetailsdesp.Reject = data.Reject;
                }
            }
            var intent = new Intent(Context, typeof(purchaseReturnApprovelDetail));
            // The copy travels as indented JSON, alongside a fixed DetailActivity flag and the
            // header's ManagerKey and first entity key; request code 1 marks the result that comes
            // back to this fragment.
            intent.PutExtra("GetMaterialListbyID", JsonConvert.SerializeObject(purchaseReturnApprovalDetailsdesp, Formatting.Indented));
            intent.PutExtra("DetailActivity", "DetailActivity");
            intent.PutExtra("ManagerKeyforMaterialList", newPurchaseReturnApprovalObject.ManagerKey);
            intent.PutExtra("ParentGUidforMaterialList", newPurchaseReturnApprovalObject.EntityDataMap[0].EntityKey);
            StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Signs out on the server. Only on success does it open MainActivity and finish the
        /// activities below it via FinishAffinity; a failed reply shows nothing.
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
            catch (Exception e)
            {
                // Errors from the sign-out request show their own message, and no navigation
                // happens.
                Utility.ShowToasts(e.Message, Context);
            }
        }
    }
}
