// Stand-in for Android.Views: views with the state the app reads and writes, and a layout inflater
// that builds views from the app's Resources/layout/<name>.axml files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Emulator;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public int Id { get; set; }
        public Context Context { get; }
        public ViewGroup Parent { get; internal set; }
        public event EventHandler Click;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        /// <summary>
        /// Always null in this stub, while Android returns a token once the view is attached to a
        /// window.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        /// <summary>
        /// Ignores the resource in this stub, unlike Android, which sets the view's background.
        /// </summary>
        public void SetBackgroundResource(int resid) { }
        public void Invalidate() { }

        /// <summary>A tap: raises Click when the view is enabled.</summary>
        public virtual void PerformClick()
        {
            // Disabled views get no Click here, whereas Android's performClick calls the click
            // listener whether or not the view is enabled.
            if (Enabled) Click?.Invoke(this, EventArgs.Empty);
        }

        public virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        /// <summary>Depth first, the view itself first.</summary>
        public View FindViewById(int id)
        {
            if (Id == id && id != 0) return this;
            foreach (var child in Children)
            {
                var found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        public override IEnumerable<View> Children => children.ToArray();

        public void AddView(View child)
        {
            child.Parent?.RemoveView(child);
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = Device.ResourceName("Layout", resource) ?? throw new InvalidOperationException("unknown layout " + resource);
            var file = Path.Combine(Device.ResourceFolder, "Resources", "layout", name + ".axml");
            var view = Build(XElement.Load(file));
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        View Build(XElement element)
        {
            var view = (View)Activator.CreateInstance(ViewType(element.Name.LocalName), context);
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = Device.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            var text = (string)element.Attribute(android + "text");
            if (text != null && view is Android.Widget.TextView textView) textView.Text = text;
            var visibility = (string)element.Attribute(android + "visibility");
            if (visibility != null) view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A view class by its element name: a full class name, or a simple one.</summary>
        static Type ViewType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out var known)) return known;
                var simple = name.Substring(name.LastIndexOf('.') + 1);
                var candidates = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && t.Name == simple)
                    .ToList();
                var type = candidates.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                    ?? candidates.FirstOrDefault() ?? typeof(ViewGroup);
                return types[name] = type;
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
