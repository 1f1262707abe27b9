// Stand-in for Android.Widget: text, buttons, check boxes, lists and spinners with their adapters,
// and toasts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Emulator;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }

        public string Text
        {
            get => text;
            set
            {
                value = value ?? "";
                if (value == text) return;
                text = value;
                AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(new Editable(value)));
            }
        }

        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        /// <summary>
        /// Ignored in this stub; on Android it sets the text's color.
        /// </summary>
        public void SetTextColor(Android.Graphics.Color color) { }

        sealed class Editable : Java.Lang.Object, Android.Text.IEditable
        {
            readonly string value;
            public Editable(string value) { this.value = value; }
            public int Length() => value.Length;
            public override string ToString() => value;
        }
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }
    public class AutoCompleteTextView : EditText { public AutoCompleteTextView(Context context) : base(context) { } }
    public class Button : TextView { public Button(Context context) : base(context) { } }

    public abstract class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context) { }
        public bool Checked { get; set; }

        /// <summary>A tap toggles the check, then raises Click.</summary>
        public override void PerformClick()
        {
            if (!Enabled) return;
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class ImageView : View { public ImageView(Context context) : base(context) { } }
    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }

    public interface IAdapter { int Count { get; } }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public int Count => Rows.Count;
        /// <summary>
        /// Fixed at 0 here; on Android it is the topmost visible row's position, which changes on
        /// scrolling.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public int SelectedItemPosition { get; protected set; } = -1;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public virtual void SetSelection(int position) { }

        /// <summary>The row views the adapter gave for every position.</summary>
        public List<View> Rows { get; } = new List<View>();
        protected abstract IAdapter RawAdapter { get; }

        protected void Bind()
        {
            Rows.Clear();
            // Only a BaseAdapter yields rows in this stub, each built at once with a null
            // convertView; Android accepts any list adapter and builds rows only as they come on
            // screen, reusing old ones.
            if (RawAdapter is BaseAdapter adapter)
                for (int i = 0; i < adapter.Count; i++)
                    Rows.Add(adapter.GetView(i, null, this));
        }

        public virtual void PerformItemClick(int position)
        {
            var adapter = (BaseAdapter)RawAdapter;
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, Rows[position], position, adapter.GetItemId(position)));
        }

        /// <summary>Selects a position; ItemSelected is raised only when the selection changes.</summary>
        public void PerformSelect(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        }

        protected void RaiseSelected() => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, SelectedItemPosition, SelectedItemPosition));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        protected AdapterView(Context context) : base(context) { }
        protected override IAdapter RawAdapter => adapter;

        public virtual T Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                Bind();
            }
        }
    }

    public class ListView : AdapterView<IListAdapter>
    {
        public ListView(Context context) : base(context) { }
        /// <summary>
        /// Does nothing here; on Android it scrolls so that position's row sits y pixels below the
        /// list's top.
        /// </summary>
        public void SetSelectionFromTop(int position, int y) { }
    }

    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context) { }

        /// <summary>As on Android, a new adapter selects position 0 and reports it on the next loop turn.</summary>
        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                base.Adapter = value;
                SelectedItemPosition = value != null && value.Count > 0 ? 0 : -1;
                if (SelectedItemPosition == 0) Device.Loop.Post(() => { if (base.Adapter == value) RaiseSelected(); });
            }
        }

        public override void SetSelection(int position) => PerformSelect(position);
    }

    /// <summary>Shows every group expanded: a group's row, then its children's rows.</summary>
    public class ExpandableListView : ListView
    {
        BaseExpandableListAdapter adapter;
        readonly List<(int group, int child)> positions = new List<(int, int)>();
        public ExpandableListView(Context context) : base(context) { }
        public event EventHandler<ChildClickEventArgs> ChildClick;

        /// <summary>
        /// Android starts with every group collapsed; this stub passes isExpanded true and lists
        /// every child.
        /// </summary>
        public void SetAdapter(BaseExpandableListAdapter adapter)
        {
            this.adapter = adapter;
            Rows.Clear();
            positions.Clear();
            for (int g = 0; g < adapter.GroupCount; g++)
            {
                Rows.Add(adapter.GetGroupView(g, true, null, this));
                positions.Add((g, -1));
                int count = adapter.GetChildrenCount(g);
                for (int c = 0; c < count; c++)
                {
                    Rows.Add(adapter.GetChildView(g, c, c == count - 1, null, this));
                    positions.Add((g, c));
                }
            }
        }

        public override void PerformItemClick(int position)
        {
            var (group, child) = positions[position];
            // A group row's click raises nothing here, where on Android it expands or collapses
            // the group.
            if (child >= 0) ChildClick?.Invoke(this, new ChildClickEventArgs(group, child, adapter.GetChildId(group, child)));
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(int groupPosition, int childPosition, long id) { GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
            public bool Handled { get; set; }
        }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object
    {
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => null;
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context context;
        public IList<T> Items { get; }

        /// <summary>
        /// The layout id, and the drop-down one below it, are ignored: rows are plain TextViews,
        /// not views inflated from that layout as on Android.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            Items = objects;
        }

        public void SetDropDownViewResource(int resource) { }
        public override int Count => Items.Count;
        /// <summary>
        /// Null here; Android's ArrayAdapter returns the item at that position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = Items[position]?.ToString() };
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            return new Toast { text = text };
        }

        public void Show()
        {
            // Nothing appears on screen: the text only goes to Device.Toasts, and the duration is
            // ignored.
            lock (Device.Toasts) Device.Toasts.Add(text);
        }
    }
}
