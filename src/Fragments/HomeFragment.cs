/*
 * Shows the landing screen: it greets the stored user by name and turns four images into
 * navigation buttons. Each click puts a new fragment (sales orders, purchase orders, the report
 * summary or change password) into the activity's fragement_holder container. Only the sales order
 * transaction is added to the back stack, so Back returns here only from that screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MelvoBex.Fragments
{
    public class HomeFragment : Fragment
    {
        TextView textViewUserName;
        ImageView imageSaleOrder, imageProcurement, imageReport, imageChangePassword;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            var view = inflater.Inflate(Resource.Layout.fragment_home, container, false);
            textViewUserName = view.FindViewById<TextView>(Resource.Id.LoginName);
            // This needs a stored user, because Name is read from GetLastLoggedUser without a null
            // check.
            textViewUserName.Text = "Welcome " + Utils.ANLoginManager.getInstance().GetLastLoggedUser().Name;
            imageSaleOrder = view.FindViewById<ImageView>(Resource.Id.iv_saleOrder);
            imageProcurement = view.FindViewById<ImageView>(Resource.Id.iv_procrument);
            imageReport = view.FindViewById<ImageView>(Resource.Id.iv_report);
            imageChangePassword = view.FindViewById<ImageView>(Resource.Id.iv_change_password);

            imageSaleOrder.Click += (c, e) => 
            {
                Sales_Order.ListOfSalesOrders_fragment listofSaleOrder = new Sales_Order.ListOfSalesOrders_fragment();
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, listofSaleOrder);
                // Adding this transaction to the back stack lets Back undo the replacement and
                // show this fragment again.
                fragmentTransaction.AddToBackStack(null);
                fragmentTransaction.Commit();
            };

            imageProcurement.Click += (c, e) => 
            {
                Purchase_Order.PurchaseOrder_list listofPurchaseOrder = new Purchase_Order.PurchaseOrder_list();
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, listofPurchaseOrder);
                // There is no AddToBackStack here, so Back does not undo this replacement. The
                // same holds for the report and change password handlers.
                fragmentTransaction.Commit();
            };

            imageReport.Click += (c, e) =>
            {
                Reports.CNSummary_fargment listofPurchaseOrder = new Reports.CNSummary_fargment();
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, listofPurchaseOrder);
                fragmentTransaction.Commit();
            };

            imageChangePassword.Click += (c, e) =>
            {
                ChangePasswordFragment changePasswordfragment = new ChangePasswordFragment();
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, changePasswordfragment);
                fragmentTransaction.Commit();
            };
            // The view is returned rather than attached to container, so a replacing fragment
            // takes it off the screen.
            return view;
        }
    }
}
