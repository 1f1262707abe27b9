// Stand-in for the device's runtime: the one UI thread with its message loop, the activity task
// stack, open dialogs, shown toasts, shared preferences and the network switch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android.Emulator
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int operations, running;

        public UiLoop()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsUiThread => Thread.CurrentThread == thread;
        public override SynchronizationContext CreateCopy() => this;
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public void Post(Action action) => queue.Add(action);

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, 1);
                // An exception from a message is written to Device.Crashes and the loop goes on;
                // on Android an uncaught exception on the main thread ends the app's process.
                try { action(); }
                catch (Exception ex) { Device.Crashes.Add(ex.ToString()); }
                finally { Interlocked.Exchange(ref running, 0); }
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public void Invoke(Action action)
        {
            if (IsUiThread) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) throw new AggregateException(error);
        }

        /// <summary>Waits until no message is queued or running and no async void method is pending.</summary>
        public bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            int quiet = 0;
            while (DateTime.UtcNow < end)
            {
                if (queue.Count == 0 && Volatile.Read(ref running) == 0 && Volatile.Read(ref operations) == 0) { if (++quiet >= 6) return true; }
                else quiet = 0;
                Thread.Sleep(5);
            }
            return false;
        }
    }

    /// <summary>The state of the one phone this process stands in for.</summary>
    public static class Device
    {
        public static readonly UiLoop Loop = new UiLoop();
        public static readonly List<Activity> Tasks = new List<Activity>();
        public static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly ConcurrentBag<string> Crashes = new ConcurrentBag<string>();
        public static readonly Dictionary<string, object> Preferences = new Dictionary<string, object>();
        public static bool NetworkOn = true;
        /// <summary>The app's generated Resource class (nested Layout and Id).</summary>
        public static Type Resources;
        public static string ResourceFolder = AppContext.BaseDirectory;

        public static Activity Current => Tasks.Count > 0 ? Tasks[Tasks.Count - 1] : null;

        /// <summary>Starts the app's launcher activity on the UI thread.</summary>
        public static void Launch(Assembly app)
        {
            Resources = app.GetType(app.GetName().Name + ".Resource");
            foreach (var type in app.GetTypes())
            {
                var attribute = type.GetCustomAttribute<ActivityAttribute>();
                if (attribute != null && attribute.MainLauncher)
                    Loop.Invoke(() => Activity.Start(new Intent(null, type), null, 0));
            }
        }

        public static string ResourceName(string kind, int id)
        {
            var nested = Resources?.GetNestedType(kind);
            if (nested != null)
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (field.IsLiteral && (int)field.GetRawConstantValue() == id) return field.Name;
            return null;
        }

        public static int ResourceId(string kind, string name)
        {
            var field = Resources?.GetNestedType(kind)?.GetField(name);
            return field == null ? 0 : (int)field.GetRawConstantValue();
        }
    }
}
