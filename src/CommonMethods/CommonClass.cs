/*
 * Reports whether any network is active by asking the ConnectivityManager system service for its
 * active network info.
 */
using Android.Content;
using Android.Net;

namespace MelvoBex.CommonMethods
{
    public class CommonClass
    {

        public bool isNetworkConnected(Context context)
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            return connectivityManager.ActiveNetworkInfo != null;
        }
    }
}
