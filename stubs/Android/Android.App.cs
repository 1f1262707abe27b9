// Stand-in for Android.App and the AppCompat support activity: activities on one task stack,
// results delivered to whoever asked, fragments in containers with a back stack, and modal dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Emulator;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : Context
    {
        object resultTarget;
        int requestCode;
        Result resultCode = Result.Canceled;
        Intent resultData;

        public Intent Intent { get; private set; }
        public FragmentManager FragmentManager { get; }
        public View ContentView { get; private set; }
        public bool IsFinishing { get; private set; }

        public Activity() { FragmentManager = new FragmentManager(this); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }

        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(this).Inflate(layoutResID, null);
        public T FindViewById<T>(int id) where T : View => (T)ContentView?.FindViewById(id);

        /// <summary>Creates the intent's activity on top of the stack on the next loop turn.</summary>
        internal static void Start(Intent intent, object resultTarget, int requestCode)
        {
            // OnCreate is called directly with a null bundle, and no later lifecycle callbacks
            // follow, unlike Android, which also runs OnStart and OnResume.
            var activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Intent = intent;
            activity.resultTarget = resultTarget;
            activity.requestCode = requestCode;
            Device.Tasks.Add(activity);
            activity.OnCreate(null);
        }

        public override void StartActivity(Intent intent) => Device.Loop.Post(() => Start(intent, null, 0));
        public void StartActivityForResult(Intent intent, int requestCode) => Device.Loop.Post(() => Start(intent, this, requestCode));
        internal void StartActivityForResult(Intent intent, Fragment fragment, int requestCode) => Device.Loop.Post(() => Start(intent, fragment, requestCode));

        public void SetResult(Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Device.Tasks.Remove(this);
            // The result reaches the caller inside Finish itself, whereas Android delivers
            // OnActivityResult later, once the caller comes back to the foreground.
            if (resultTarget is Fragment fragment) fragment.OnActivityResult(requestCode, resultCode, resultData);
            else if (resultTarget is Activity activity) activity.OnActivityResult(requestCode, resultCode, resultData);
        }

        /// <summary>Finishes this activity and every activity below it in the task.</summary>
        public void FinishAffinity()
        {
            var index = Device.Tasks.IndexOf(this);
            // Every activity from the bottom of the task up to this one is finished, whatever its
            // affinity; Android finishes only those below with the same affinity.
            foreach (var activity in Device.Tasks.Take(index + 1).ToList()) activity.Finish();
        }

        public virtual void OnBackPressed()
        {
            if (!FragmentManager.PopBackStack()) Finish();
        }

        public void RunOnUiThread(Action action)
        {
            if (Device.Loop.IsUiThread) action();
            else Device.Loop.Post(action);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager => Activity?.FragmentManager;
        internal View View { get; set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, this, requestCode);
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity host;
        readonly Dictionary<int, Fragment> shown = new Dictionary<int, Fragment>();
        readonly Stack<(int container, Fragment removed, Fragment added)> backStack = new Stack<(int, Fragment, Fragment)>();

        internal FragmentManager(Activity host) { this.host = host; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Replace(int containerId, Fragment fragment, bool addToBackStack)
        {
            shown.TryGetValue(containerId, out var old);
            Remove(containerId, old);
            if (addToBackStack) backStack.Push((containerId, old, fragment));
            fragment.Activity = host;
            fragment.OnCreate(null);
            Show(containerId, fragment);
        }

        void Remove(int containerId, Fragment fragment)
        {
            if (fragment == null) return;
            if (fragment.View != null) fragment.View.Parent?.RemoveView(fragment.View);
            fragment.View = null;
            fragment.Activity = null;
            shown.Remove(containerId);
        }

        void Show(int containerId, Fragment fragment)
        {
            var container = host.FindViewById<ViewGroup>(containerId);
            fragment.Activity = host;
            fragment.View = fragment.OnCreateView(LayoutInflater.From(host), container, null);
            if (fragment.View != null) container.AddView(fragment.View);
            shown[containerId] = fragment;
        }

        /// <summary>Undoes the last transaction on the back stack; false when there is none.</summary>
        internal bool PopBackStack()
        {
            if (backStack.Count == 0) return false;
            var (container, removed, added) = backStack.Pop();
            Remove(container, added);
            if (removed != null) Show(container, removed);
            return true;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(int container, Fragment fragment)> replacements = new List<(int, Fragment)>();
        bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            replacements.Add((containerViewId, fragment));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>Runs the transaction on the next loop turn, as Android does.</summary>
        public int Commit()
        {
            Device.Loop.Post(() => { foreach (var (container, fragment) in replacements) manager.Replace(container, fragment, addToBackStack); });
            return 0;
        }
    }

    public class Dialog : Java.Lang.Object
    {
        public string Title { get; private set; }
        public void SetTitle(string title) { Title = title; }

        public virtual void Show()
        {
            // The cast throws InvalidCastException for a Dialog that is not an AlertDialog,
            // whereas Android shows any Dialog.
            lock (Device.Dialogs) Device.Dialogs.Add((AlertDialog)this);
        }
    }

    public class AlertDialog : Dialog
    {
        public string Message { get; private set; }
        public List<(string text, EventHandler<DialogClickEventArgs> handler)> Buttons { get; } = new List<(string, EventHandler<DialogClickEventArgs>)>();

        public void SetMessage(string message) { Message = message; }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons.Insert(0, (text, handler));
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => Buttons.Add((text, handler));

        /// <summary>Presses a button: the dialog closes and the button's handler runs.</summary>
        public bool Press(string text)
        {
            var button = Buttons.FirstOrDefault(b => string.Equals(b.text, text, StringComparison.OrdinalIgnoreCase));
            if (button.text == null) return false;
            lock (Device.Dialogs) Device.Dialogs.Remove(this);
            button.handler?.Invoke(this, new DialogClickEventArgs());
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }

            public Builder SetMessage(string message)
            {
                dialog.SetMessage(message);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(text, handler);
                return this;
            }

            public AlertDialog Create() => dialog;
        }
    }

    public sealed class ActionBar : Java.Lang.Object { }
    public sealed class DownloadManager : Java.Lang.Object { }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        public Android.Views.View CustomView { get; set; }
        public bool ShowCustom { get; private set; }
        public string Title { get; set; }
        public void SetDisplayShowCustomEnabled(bool showCustom) { ShowCustom = showCustom; }
    }

    public class AppCompatActivity : Android.App.Activity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();
    }
}
