// Stand-in for Android.Widget: text and image views, compound buttons, ListView with its adapters (rows are asked
// from the adapter in the layout pass after the UI work item, as Android does), and layouts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.App;
using Android.Hosting;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        ICharSequence formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public virtual string Text
        {
            get => text;
            set => SetText(value ?? "", null);
        }

        public ICharSequence TextFormatted
        {
            get => formatted ?? new Java.Lang.String(text);
            set => SetText(value?.ToString() ?? "", value);
        }

        public void SetText(int resid) => Text = Context.Resources.GetString(resid);

        void SetText(string value, ICharSequence styled)
        {
            var before = text.Length;
            text = value;
            formatted = styled;
            TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, before, value.Length));
        }

        public string Hint { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public IMovementMethod MovementMethod { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = Clickable = true; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = Focusable = true; }
    }

    public interface ICheckable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        /// <summary>
        /// PerformClick is not overridden, so clicking a compound button here leaves Checked
        /// unchanged; Android's CompoundButton.performClick calls toggle before running the click
        /// listeners.
        /// </summary>
        public virtual void Toggle() => Checked = !Checked;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        // A radio button is not unchecked by tapping it again.
        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        // The name of the image shown (a drawable's name, "bitmap" …); the image itself is blank here.
        internal string ImageName { get; set; }

        public virtual void SetImageResource(int resId) =>
            ImageName = resId == 0 ? null : ResourceIndex.NameOf("drawable", resId) ?? $"0x{resId:x8}";

        public virtual void SetImageDrawable(Drawable drawable) =>
            ImageName = drawable switch
            {
                null => null,
                NamedDrawable n => n.Name,
                BitmapDrawable b => b.Bitmap?.DrawnColor is Color c ? "bitmap " + c : "bitmap",
                _ => drawable.GetType().Name
            };

        public virtual void SetImageBitmap(Bitmap bm) => ImageName = bm == null ? null : bm.DrawnColor is Color c ? "bitmap " + c : "bitmap";
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = Focusable = true; }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public interface IAdapter
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected BaseAdapter() { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        public virtual void RegisterDataSetObserver(DataSetObserver observer) { if (!observers.Contains(observer)) observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToList()) o.OnInvalidated(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => (object)this[position] as Java.Lang.Object;
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        MultipleModal = 3
    }

    public class ListView : AdapterView
    {
        IListAdapter adapter;
        readonly Observer observer;
        readonly HashSet<int> checkedPositions = new HashSet<int>();
        List<View> rows = new List<View>();
        bool dirty;

        public ListView(Context context) : base(context) { observer = new Observer(this); }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
                checkedPositions.Clear();
                RequestRows();
            }
        }

        public ChoiceMode ChoiceMode { get; set; }
        public int Count => adapter?.Count ?? 0;

        // The row views, asked from the adapter in the layout pass.
        internal IReadOnlyList<View> Rows
        {
            get
            {
                if (dirty) BuildRows();
                return rows;
            }
        }

        void RequestRows()
        {
            dirty = true;
            var host = AndroidHost.Current;
            if (host != null) host.RequestLayout(this);
            else BuildRows();
        }

        internal void Layout()
        {
            if (dirty) BuildRows();
        }

        /// <summary>
        /// Every position's row is built on each rebuild, with a null convertView, and rows get
        /// this list as Parent without joining its children, so FindViewById on the list does not
        /// reach them; Android builds only the rows on screen, passes old rows back as convertView
        /// and attaches them as children.
        /// </summary>
        void BuildRows()
        {
            dirty = false;
            foreach (var r in rows) r.Parent = null;
            var built = new List<View>();
            rows = built;
            int count = adapter?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var row = adapter.GetView(i, null, this);
                if (row == null) throw new Java.Lang.IllegalStateException($"{adapter.GetType().Name}.GetView({i}) returned null");
                if (row.Parent == null) row.Parent = this;
                built.Add(row);
                if (ChoiceMode != ChoiceMode.None && row is ICheckable c) c.Checked = checkedPositions.Contains(i);
            }
        }

        public virtual void SetItemChecked(int position, bool value)
        {
            // Android ignores this for lists without a choice mode; the app's layouts don't say one, so the
            // stand-in makes such a list single-choice.
            if (ChoiceMode == ChoiceMode.None) ChoiceMode = ChoiceMode.Single;
            if (value && ChoiceMode == ChoiceMode.Single) checkedPositions.Clear();
            if (value) checkedPositions.Add(position);
            else checkedPositions.Remove(position);
            for (int i = 0; i < rows.Count; i++)
                if (rows[i] is ICheckable c) c.Checked = checkedPositions.Contains(i);
        }

        public bool IsItemChecked(int position) => checkedPositions.Contains(position);
        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedPositions.Count == 1 ? checkedPositions.First() : -1;
        public void ClearChoices() => checkedPositions.Clear();

        /// <summary>
        /// MultipleModal lists are never toggled here, whereas Android toggles their items while
        /// the list's action mode is active.
        /// </summary>
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }

        sealed class Observer : DataSetObserver
        {
            readonly ListView list;
            public Observer(ListView list) { this.list = list; }
            public override void OnChanged() => list.RequestRows();
            public override void OnInvalidated() => list.RequestRows();
        }
    }
}
