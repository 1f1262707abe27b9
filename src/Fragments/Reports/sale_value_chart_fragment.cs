/*
 * Draws a two-line chart of the stored user's sales for the default company, plotting sale amount
 * and invoice amount against time of day. OnCreateView installs a custom action bar and starts
 * GetSaleValueChart without awaiting it. That method fetches the report, turns each row into one
 * point per line, then styles and redraws the chart. The action bar offers a return to the home
 * screen and a confirmed logout that, on success, opens MainActivity and finishes the current
 * activity along with those below it that share its affinity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelvoBex.Activities.Login;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Interfaces.Datasets;
using static Android.Views.View;

namespace MelvoBex.Fragments.Reports
{
    public class sale_value_chart_fragment : Android.App.Fragment
    {
        List<TableSaleChart> tableSaleCharts;
        LineChart lineChart;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
           
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.sale_value_chart_fragment_layout, container, false);
            lineChart = view.FindViewById<LineChart>(Resource.Id.LinechartSaleValue);
             
            //of custom view
            (Activity as AppCompatActivity).SupportActionBar.CustomView = GetCustomActionBarView();
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowCustomEnabled(true);
            // Started without awaiting, so the view is returned at once and the chart fills in
            // when the reply arrives.
            GetSaleValueChart();
            return view;
        }

        public View GetCustomActionBarView()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(Activity);
            View abView = layoutInflater.Inflate(Resource.Layout.header_layput, null);
            //TextView
            TextView txtNewfragmentTitle = abView.FindViewById<TextView>(Resource.Id.txtNewfragmentTitle);
            ImageView imgReturnIcon = abView.FindViewById<ImageView>(Resource.Id.imgReturnIcon);
            txtNewfragmentTitle.Text = "Sale Value Chart";
            ImageView ImgLogout_Action = abView.FindViewById<ImageView>(Resource.Id.ImageView1);
            // The return icon opens HomeActivity; the logout icon below asks for confirmation, and
            // only OK calls SuccessfullLogout.
            imgReturnIcon.Visibility = ViewStates.Visible;
            imgReturnIcon.Click += (c, e) =>
            {
                Intent intent = new Intent(Activity, typeof(HomeActivity));
                StartActivity(intent);
            };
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
        /// No network check is made here. Any failure, including a missing connection or an amount
        /// that does not parse, ends in the empty catch, so the chart keeps its previous state and
        /// no message is shown. A reply that fails or has no rows likewise changes nothing.
        /// </summary>
        public async void GetSaleValueChart()
        {
            try
            {

                ReportBAL SaleReportRepository = new ReportBAL();
                UserInfo UserInfo = ANLoginManager.getInstance().GetLastLoggedUser();
                if (UserInfo != null)
                {
                    float SaleValue = 0;
                    float InvoiceAmount = 0;
                   
                    SaleReportChart SaleReportChart = await SaleReportRepository.GetSaleValueChartList(UserInfo.AuthenticationToken, UserInfo.ProfileManagerKey, UserInfo.DefaultCompanyID);
                    if (SaleReportChart.IsRequestSuccessful && SaleReportChart.Data.Table.Count > 0)
                    {
                        tableSaleCharts = new List<TableSaleChart>();
                        List<Entry> entriesSaleValue = new List<Entry>();
                        List<Entry> entriesInvoice = new List<Entry>();

                        foreach (var item in SaleReportChart.Data.Table)
                        {

                            // The x value is the hour plus minutes divided by 100: 14:30 gives
                            // 14.30 and 9:05 gives 9.05, so 14:59 gives 14.59, just below 15:00's
                            // 15.0.
                            float xAxis = item.ToHr.Hour + item.ToHr.Minute * 0.01f;
                            // A null or empty amount is plotted as 0 rather than skipped, so every
                            // row still gets a point.
                            if (!string.IsNullOrEmpty(item.SalesAmount))
                            {
                                // The server sends a '.' decimal point, so the amount is read the
                                // same whatever the device's locale.
                                SaleValue = float.Parse(item.SalesAmount, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                SaleValue = 0;
                            }

                            entriesSaleValue.Add(new Entry(xAxis, SaleValue));
                        }

                        // A second pass over the same rows builds the invoice line with the same x
                        // values, so both lines have one point per row at matching times.
                        foreach (var item in SaleReportChart.Data.Table)
                        {

                            float xAxis = item.ToHr.Hour + item.ToHr.Minute * 0.01f;

                            if (!string.IsNullOrEmpty(item.InvoiceAmount))
                            {
                                // Parsed with the invariant culture for the same reason as the
                                // sale amount.
                                InvoiceAmount = float.Parse(item.InvoiceAmount, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                InvoiceAmount = 0;
                            }

                            entriesInvoice.Add(new Entry(xAxis, InvoiceAmount));
                        }
                        // Points keep the order in which the rows arrive; each label names its
                        // line in the chart's legend.
                        LineDataSet dataSet = new LineDataSet(entriesSaleValue, "Sale Value Chart");
                        LineData lineData = new LineData();
                        //second set for diff color.
                        LineDataSet dataSet2 = new LineDataSet(entriesInvoice, "SaleInvoice Value Chart");
                        // Sale value is drawn thick in dark green and invoice value thin in
                        // orange-red, so the two lines can be told apart where they overlap.
                        dataSet.SetColors(new int[] { Color.DarkGreen });
                        dataSet.SetCircleColor(Color.DarkGreen);
                        dataSet.LineWidth = 4f;

                        dataSet2.SetColors(new int[] { Color.OrangeRed });//<-- here red so we have 2 different color
                        dataSet2.SetCircleColor(Color.OrangeRed);
                        dataSet2.LineWidth = 1f;

                        lineData.AddDataSet(dataSet);//<-- here add dataset in LineData then LineChart
                        lineData.AddDataSet(dataSet2);//<-- here add dataset in LineData then LineChart

                        lineChart.Data = lineData;
                        
                        // Both axes animate over 3000 ms, so the lines draw in over three seconds
                        // after each load.
                        lineChart.AnimateX(3000);
                        lineChart.AnimateY(3000);
                        lineChart.SetDrawBorders(true);
                        lineChart.AxisLeft.SetDrawLabels(true);
                        // Only the left axis carries value labels; the right axis labels and all
                        // grid lines are turned off.
                        lineChart.AxisRight.SetDrawLabels(false);
                        lineChart.XAxis.SetDrawGridLines(false);
                        lineChart.AxisLeft.SetDrawGridLines(false);
                        lineChart.AxisRight.SetDrawGridLines(false);
                        lineChart.Description.Text = "Time(HH)";
                        lineChart.XAxis.Position = XAxis.XAxisPosition.Bottom;
                        lineChart.SetNoDataText("No data found!.");
                        // Passing true forces exactly four evenly spaced x labels, whatever hour
                        // values are present.
                        lineChart.XAxis.SetLabelCount(4, true);

                        // Makes the chart redraw with the new data and settings.
                        lineChart.Invalidate();
                    }

                }

            }
            catch (Exception ex)
            {
            
            }
        }
        /// <summary>
        /// Logs out on the server. Only on a successful reply does it open MainActivity and call
        /// FinishAffinity, which closes this activity and those below it with the same affinity, so
        /// Back cannot return to them. Missing network is reported by toast, and other errors show
        /// their message.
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

                Utility.ShowToasts(ex.Message, Context);
            }
        }
    }
}
