// Stand-in for the small Android namespaces that src/ uses: resources, bundles, intents, contexts,
// shared preferences, connectivity, colours and editable text.
using System;
using System.Collections.Generic;
using Android.Emulator;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
    public interface IBinder { }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";

        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == ConnectivityService) return new Android.Net.ConnectivityManager();
            if (name == InputMethodService) return new Android.Views.InputMethods.InputMethodManager();
            return null;
        }

        public abstract void StartActivity(Intent intent);
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public Type Type { get; }

        public Intent() { }
        public Intent(Context packageContext, Type type) { Type = type; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }

    public class DialogClickEventArgs : EventArgs { }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        /// <summary>One store for the whole process, whatever the context.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => new Store();

        sealed class Store : ISharedPreferences, ISharedPreferencesEditor
        {
            readonly List<Action<Dictionary<string, object>>> edits = new List<Action<Dictionary<string, object>>>();
            bool clear;

            T Get<T>(string key, T defValue)
            {
                lock (Device.Preferences)
                    return Device.Preferences.TryGetValue(key, out var value) ? (T)value : defValue;
            }

            public int GetInt(string key, int defValue) => Get(key, defValue);
            public string GetString(string key, string defValue) => Get(key, defValue);
            public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
            public ISharedPreferencesEditor Edit() => new Store();

            ISharedPreferencesEditor Put(string key, object value)
            {
                edits.Add(values => values[key] = value);
                return this;
            }

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                edits.Add(values => values.Remove(key));
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public void Apply() => Commit();

            /// <summary>
            /// The pending edits and the clear flag are kept after a commit, so committing the same
            /// editor again replays them; Android empties an editor's pending changes once it
            /// commits.
            /// </summary>
            public bool Commit()
            {
                lock (Device.Preferences)
                {
                    if (clear) Device.Preferences.Clear();
                    foreach (var edit in edits) edit(Device.Preferences);
                }
                return true;
            }
        }
    }
}

namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>Null while the device's network is switched off.</summary>
        public NetworkInfo ActiveNetworkInfo => Device.NetworkOn ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnectedOrConnecting => Device.NetworkOn;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static implicit operator int(Color color) => color.argb;
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
        public static Color OrangeRed => new Color(unchecked((int)0xFFFF4500));
    }
}

namespace Android.Provider
{
    public sealed class MediaStore { }
    public sealed class Settings { }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence { }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

// Namespaces that src/ imports without using anything from them.
namespace Android.Content.PM { internal sealed class Placeholder { } }
namespace Android.Content.Res { internal sealed class Placeholder { } }
namespace Android.Graphics.Drawables { internal sealed class Placeholder { } }
namespace Android.Icu.Util { internal sealed class Placeholder { } }
namespace Android.Media { internal sealed class Placeholder { } }
namespace Android.Net.Wifi { internal sealed class Placeholder { } }
namespace Android.Speech.Tts { internal sealed class Placeholder { } }
namespace Android.Text.Format { internal sealed class Placeholder { } }
namespace Android.Text.Method { internal sealed class Placeholder { } }
namespace Android.Util { internal sealed class Placeholder { } }
namespace Android.Views.Animations { internal sealed class Placeholder { } }
namespace Android.Support.V4.App { internal sealed class Placeholder { } }
namespace Android.Support.V4.Content { internal sealed class Placeholder { } }
namespace Android.Support.V4.View { internal sealed class Placeholder { } }
namespace Android.Support.Design.Widget { internal sealed class Placeholder { } }
namespace Android.Support.V7.View.Menu { internal sealed class Placeholder { } }
namespace Android.Support.V7.Widget { internal sealed class Placeholder { } }
namespace Android.Support.V4.Widget
{
    public class DrawerLayout : Android.Views.ViewGroup
    {
        public DrawerLayout(Android.Content.Context context) : base(context) { }
    }

    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Android.Content.Context context) : base(context) { }
    }
}
