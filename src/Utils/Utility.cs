/*
 * Small Android helpers: a check for an active network connection and a long-duration toast.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using System.Security.Cryptography;
using Android.Graphics;
using Java.Net;
using Java.Util;
using Newtonsoft.Json;
using MelvoBex.Models;

namespace MelvoBex.Utils
{
   public class Utility
    {
        public static bool IsNetworkAvailable(Context context)
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            // Returns true when an active network exists and is connected or still connecting, so
            // a link that is coming up counts as available. No active network gives false.
            return connectivityManager.ActiveNetworkInfo != null && connectivityManager.ActiveNetworkInfo.IsConnectedOrConnecting;
        }
        public static void ShowToasts(string message, Context context)
        {

            Toast.MakeText(context, message, ToastLength.Long).Show();
        }


    }
}
