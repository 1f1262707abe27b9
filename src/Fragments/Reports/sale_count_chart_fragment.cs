/*
 * Fetches per-time sales figures for the logged-in user and draws them as two lines on a chart,
 * sale count and invoice count, each plotted against the row's time. OnCreateView inflates the
 * layout, installs the custom action bar and starts GetSaleCountChart without waiting, so the
 * chart fills in once the reply arrives. The action bar's back button opens the home screen, and
 * its logout button asks for confirmation before SuccessfullLogout ends the session.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using IListSource = System.Collections.IList;

namespace MelvoBex.Fragments.Reports
{
    public class sale_count_chart_fragment : Fragment
    {
        List<TableSaleChart> tableSaleCharts;
        MikePhil.Charting.Charts.LineChart lineChart;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Report_sale_count_layout, container, false);
            // Kept in a field because the async loader draws into it after OnCreateView has
            // returned.
            lineChart = (MikePhil.Charting.Charts.LineChart)view.FindViewById(Resource.Id.mikePhilChartView);
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            // This async void call returns at its first await, so the view first appears with an
            // empty chart.
            GetSaleCountChart();

            return view;
        }

        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            View customView = layoutInflater.Inflate(Resource.Layout.custom_action_bar, null);
            TextView textViewTitle = customView.FindViewById<TextView>(Resource.Id.txtTitle);
            ImageView backImage = customView.FindViewById<ImageView>(Resource.Id.backimg);
            textViewTitle.Text = "Sale Count Chart";
            ImageView logoutImage = customView.FindViewById<ImageView>(Resource.Id.logoutimg);
            backImage.Visibility = ViewStates.Visible;
            backImage.Click += delegate
            {
                // Opens the home activity on top; the current activity is not finished.
                Intent intent = new Intent(Activity, typeof(MelvoBex.Activities.Login.HomeActivity));
                StartActivity(intent);
            };
            logoutImage.Click += delegate
            {
                AlertDialog.Builder alertDiag = new AlertDialog.Builder(Context);
                AlertDialog alert = alertDiag.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (s, ev) =>
                {
                    // Logout runs only when OK is pressed; Cancel just closes the dialog.
                    SuccessfullLogout();
                });
                alert.SetButton2("Cancel", (s, ev) =>
                {

                });
                alert.Show();
            };
            return customView;
        }

        public async void GetSaleCountChart()
        {
            try
            {
                // No connectivity check comes before this request; any exception ends in the catch
                // below, which shows nothing and leaves the chart unchanged.
                UserInfo userinfo = ANLoginManager.getInstance().GetLastLoggedUser();
                if (userinfo != null)
                {
                    SaleReportChart chartresult = await new ReportBAL().GetSaleCountChartList(userinfo.AuthenticationToken, userinfo.ProfileManagerKey, userinfo.DefaultCompanyID);
                    // With an unsuccessful reply or no rows, the chart is left as it was.
                    if (chartresult.IsRequestSuccessful && chartresult.Data.Table.Count > 0)
                    {

                        tableSaleCharts = new List<TableSaleChart>();
                        List<MikePhil.Charting.Data.Entry> valuesSale = new List<MikePhil.Charting.Data.Entry>();
                        foreach (TableSaleChart reportSaleCount in chartresult.Data.Table)
                        {
                            // Minutes become hundredths, not fractions of an hour: 14:30 plots at
                            // x = 14.30 rather than 14.5, and 09:45 at 9.45.
                            float hourSale = reportSaleCount.ToHr.Hour + reportSaleCount.ToHr.Minute * 0.01f;
                            valuesSale.Add(new MikePhil.Charting.Data.Entry(hourSale, reportSaleCount.SalesCount));
                        }

                        List<MikePhil.Charting.Data.Entry> valuesInvoice = new List<MikePhil.Charting.Data.Entry>();
                        // Walks the same rows with the same x conversion, so each invoice point
                        // shares its x value with that row's sale point.
                        foreach (TableSaleChart reportInvoice in chartresult.Data.Table)
                        {
                            float hourInvoice = reportInvoice.ToHr.Hour + reportInvoice.ToHr.Minute * 0.01f;
                            valuesInvoice.Add(new MikePhil.Charting.Data.Entry(hourInvoice, reportInvoice.InvoiceCount));
                        }

                        // The label strings become the legend entries for the two lines.
                        MikePhil.Charting.Data.LineDataSet saleCountSet = new MikePhil.Charting.Data.LineDataSet(valuesSale, "Sale Count Chart");
                        MikePhil.Charting.Data.LineDataSet invoiceCountSet = new MikePhil.Charting.Data.LineDataSet(valuesInvoice, "SaleInvoice Count Chart");

                        // Dark green marks sale counts and orange-red marks invoice counts, for
                        // both the line and its point circles.
                        saleCountSet.SetColors(new int[] { Android.Graphics.Color.DarkGreen }); //Green color
                        saleCountSet.SetCircleColor(Android.Graphics.Color.DarkGreen);
                        saleCountSet.LineWidth = 4f;
                        invoiceCountSet.SetColors(new int[] { Android.Graphics.Color.OrangeRed });
                        invoiceCountSet.SetCircleColor(Android.Graphics.Color.OrangeRed);
                        invoiceCountSet.LineWidth = 1f;

                        // The sale set is added first and the invoice set second.
                        MikePhil.Charting.Data.LineData data = new MikePhil.Charting.Data.LineData();
                        data.AddDataSet(saleCountSet);
                        data.AddDataSet(invoiceCountSet);
                        lineChart.Data = data;
                        // Each axis animates over 3000 milliseconds.
                        lineChart.AnimateX(3000);
                        lineChart.AnimateY(3000);
                        lineChart.SetDrawBorders(true);
                        lineChart.AxisLeft.SetDrawLabels(true);
                        // Only the left axis shows value labels; the right axis stays bare.
                        lineChart.AxisRight.SetDrawLabels(false);
                        lineChart.XAxis.SetDrawGridLines(false);
                        lineChart.AxisLeft.SetDrawGridLines(false);
                        lineChart.AxisRight.SetDrawGridLines(false);
                        // The description text labels the x axis as hours.
                        lineChart.Description.Text = "Time(HH)";
                        lineChart.XAxis.Position = MikePhil.Charting.Components.XAxis.XAxisPosition.Bottom;
                        // With force set to true, the chart shows exactly four evenly spaced x
                        // labels across the data range instead of choosing its own count.
                        lineChart.XAxis.SetLabelCount(4, true);

                        // Forces a redraw so the new data and settings appear.
                        lineChart.Invalidate();
                    }
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Ends the session on the server and, only on a successful reply, starts the main
        /// activity.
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
                            // with the same affinity, so Back cannot return here.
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
