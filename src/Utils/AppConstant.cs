/*
 * Holds the string keys under which login state, tokens and the last user are stored in
 * preferences, so every writer and reader uses the same spelling.
 */
using Android;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Net;
using Android.Widget;
using Android.Graphics;
using Java.IO;


namespace MelvoBex.Utils
{
    public class AppConstant
    {
        public AppConstant()
        {
        }
        public static string IsLogin = "IsLogin";
        public static string AuthenticationToken = "AuthenticationToken";
        public static string ManagerKey = "ManagerKey";
        public static string key_Preference = "PREF";
        public static string Last_UserName = "LastUserName";
    }
}
