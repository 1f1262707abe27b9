/*
 * Static helpers that read and write single values in the app's default shared preferences. Each
 * call fetches the preferences object again, so no state is held between calls. A read returns the
 * supplied default when the key is absent. Writes use Apply, which updates memory at once and
 * saves to disk in the background, while Clear uses Commit, which writes synchronously and blocks
 * until it finishes.
 */
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace MelvoBex.Utils
{
    #region Preferences
    public class PrefUtil
    {

        public static int GetInt(Context context, string key, int defaultvalue)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // Android preferences throw a ClassCastException when the stored value under this key
            // is not an int, and the same applies to the other typed getters.
            return prefs.GetInt(key, defaultvalue);
        }

        public static void PutInt(Context context, string key, int value)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            prefs.Edit().PutInt(key, value).Apply();
        }

        public static string GetString(Context context, string key, string value)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            return prefs.GetString(key, value);
        }

        public static void PutString(Context context, string key, string value)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            prefs.Edit().PutString(key, value).Apply();
        }

        public static bool GetBoolean(Context context, string key, bool value)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            return prefs.GetBoolean(key, value);
        }

        public static void PutBoolean(Context context, string key, bool value)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            prefs.Edit().PutBoolean(key, value).Apply();
        }

        /// <summary>
        /// Removing a key that is absent has no effect, and later reads of that key return their
        /// default.
        /// </summary>
        public static void Remove(Context context, string key)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            prefs.Edit().Remove(key).Apply();
        }

        public static void Clear(Context context)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            prefs.Edit().Clear().Commit();
        }
    }
    #endregion
}
