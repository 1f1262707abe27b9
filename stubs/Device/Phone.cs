// Stand-in for the phone: starts the app's MainLauncher activity on the Android stand-in, runs
// typed commands on the UI thread, waits until the app is idle and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.App;
using Android.Emulator;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Phone
    {
        public const string Commands = "screen | type <id> <text> | tap <id> [n] | row <listId> <n> | pick <spinnerId> <n> | check <id> [n] | dialog <button text> | back | network on|off | quit";

        /// <summary>Starts the app afresh: no activities, dialogs, toasts or preferences; network on.</summary>
        public string Start()
        {
            Android.Emulator.Device.Loop.Invoke(() =>
            {
                Android.Emulator.Device.Tasks.Clear();
                Android.Emulator.Device.Dialogs.Clear();
                Android.Emulator.Device.Toasts.Clear();
                Android.Emulator.Device.Preferences.Clear();
                Android.Emulator.Device.Crashes.Clear();
                Android.Emulator.Device.NetworkOn = true;
            });
            Android.Emulator.Device.Launch(typeof(MelvoBex.MainActivity).Assembly);
            return Screen();
        }

        /// <summary>Runs one command and returns the screen after it.</summary>
        public string Run(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return Screen();
            string error = null;
            Android.Emulator.Device.Loop.Invoke(() => error = Execute(words[0], words.Skip(1).ToArray(), line.Trim()));
            return error != null ? error + "\n" + Screen() : Screen();
        }

        static string Execute(string command, string[] args, string line)
        {
            var dialog = Android.Emulator.Device.Dialogs.LastOrDefault();
            var activity = Android.Emulator.Device.Current;
            switch (command)
            {
                case "screen":
                    return null;
                case "network":
                    Android.Emulator.Device.NetworkOn = args.FirstOrDefault() != "off";
                    return null;
                case "dialog":
                    if (dialog == null) return "no dialog is open";
                    var button = line.Substring("dialog".Length).Trim();
                    return dialog.Press(button) ? null : "the dialog has no button " + button;
                case "back":
                    // Back here just drops the top dialog from Device.Dialogs; on Android, back
                    // cancels a cancelable dialog, running its cancel listener, and leaves a
                    // non-cancelable one open.
                    if (dialog != null) Android.Emulator.Device.Dialogs.Remove(dialog);
                    else activity?.OnBackPressed();
                    return null;
            }
            if (dialog != null) return "a dialog is open";
            if (args.Length == 0) return "usage: " + Commands;
            var view = Find(activity, args[0], command == "tap" || command == "check" ? args.ElementAtOrDefault(1) : null);
            if (view == null) return "no view " + args[0] + " on this screen";
            switch (command)
            {
                // The whole text is set at once, raising one AfterTextChanged; typing on Android
                // changes the text key by key, with an event for each change.
                case "type":
                    ((TextView)view).Text = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? "";
                    return null;
                case "tap":
                case "check":
                    view.PerformClick();
                    return null;
                case "row":
                case "pick":
                    if (args.Length < 2 || !int.TryParse(args[1], out var n) || n < 0 || n >= ((AdapterView)view).Count) return "no row " + args.ElementAtOrDefault(1);
                    if (command == "row") ((AdapterView)view).PerformItemClick(n);
                    else ((AdapterView)view).PerformSelect(n);
                    return null;
            }
            return "usage: " + Commands;
        }

        static IEnumerable<View> Roots(Activity activity)
        {
            if (activity is Android.Support.V7.App.AppCompatActivity compat && compat.SupportActionBar.ShowCustom && compat.SupportActionBar.CustomView != null)
                yield return compat.SupportActionBar.CustomView;
            if (activity?.ContentView != null) yield return activity.ContentView;
        }

        /// <summary>The n-th (from 0) visible view with the id, list rows included, in screen order.</summary>
        static View Find(Activity activity, string name, string n)
        {
            int id = Android.Emulator.Device.ResourceId("Id", name);
            int index = int.TryParse(n, out var i) ? i : 0;
            return id == 0 ? null : Roots(activity).SelectMany(r => Shown(r, id)).ElementAtOrDefault(index);
        }

        static IEnumerable<View> Shown(View view, int id)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            if (view.Id == id) yield return view;
            var children = view is AdapterView list ? list.Rows : view.Children;
            foreach (var found in children.SelectMany(c => Shown(c, id))) yield return found;
        }

        /// <summary>Waits until the app is idle, then prints the current screen.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            if (!Android.Emulator.Device.Loop.WaitIdle(TimeSpan.FromSeconds(30))) text.AppendLine("(the app is still busy)");
            Android.Emulator.Device.Loop.Invoke(() =>
            {
                var activity = Android.Emulator.Device.Current;
                text.AppendLine("== " + (activity == null ? "(no activity)" : activity.GetType().Name) + " ==");
                foreach (var root in Roots(activity)) Print(root, text, "");
                var dialog = Android.Emulator.Device.Dialogs.LastOrDefault();
                if (dialog != null)
                    text.AppendLine("dialog: " + (dialog.Title == null ? "" : dialog.Title + " | ") + dialog.Message + " | " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.text + "]")));
                foreach (var toast in Android.Emulator.Device.Toasts) text.AppendLine("toast: " + toast);
                // Toasts are cleared once printed, so each appears on one screen print; an Android
                // toast stays up for its short or long duration whatever else happens.
                Android.Emulator.Device.Toasts.Clear();
                foreach (var crash in Android.Emulator.Device.Crashes) text.AppendLine("crash: " + crash);
                Android.Emulator.Device.Crashes.Clear();
            });
            return text.ToString();
        }

        static void Print(View view, StringBuilder text, string indent)
        {
            if (view.Visibility != ViewStates.Visible) return;
            var name = view.Id == 0 ? null : Android.Emulator.Device.ResourceName("Id", view.Id);
            if (name != null)
            {
                text.Append(indent + name + " " + view.GetType().Name);
                if (view is CompoundButton box) text.Append(box.Checked ? " [x]" : " [ ]");
                if (view is TextView label) text.Append(" \"" + label.Text + "\"");
                if (view is Spinner spinner)
                    text.Append(" " + string.Join(" ", spinner.Rows.Select((r, i) => (i == spinner.SelectedItemPosition ? "*" : "") + i + ":" + Texts(r))));
                text.AppendLine();
                if (view is MikePhil.Charting.Charts.LineChart chart)
                {
                    text.AppendLine(indent + "  \"" + chart.Description.Text + "\"");
                    foreach (MikePhil.Charting.Data.LineDataSet set in chart.Data?.DataSets ?? new List<MikePhil.Charting.Interfaces.Datasets.ILineDataSet>())
                        text.AppendLine(indent + "  " + set.Label + ": " + string.Join(" ", set.Entries.Select(e => "(" + e.X.ToString("0.##", CultureInfo.InvariantCulture) + ", " + e.Y.ToString("0.##", CultureInfo.InvariantCulture) + ")")));
                }
                if (view is AdapterView list && !(view is Spinner))
                    for (int i = 0; i < list.Rows.Count; i++) text.AppendLine(indent + "  [" + i + "] " + Texts(list.Rows[i]));
            }
            if (!(view is AdapterView))
                foreach (var child in view.Children) Print(child, text, name == null ? indent : indent + "  ");
        }

        /// <summary>The visible texts and checks of a list row.</summary>
        static string Texts(View row)
        {
            var parts = new List<string>();
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                if (v is CompoundButton box) parts.Add((box.Checked ? "[x]" : "[ ]") + box.Text);
                else if (v is TextView label && label.Text.Length > 0) parts.Add(label.Text);
                foreach (var child in v.Children) Walk(child);
            }
            Walk(row);
            return string.Join(" | ", parts);
        }
    }
}
