// Stand-in for Android.Views: the view tree (ids, visibility, alpha, clicks, touch dispatch along the path to the
// touched view), layout inflation from the app's layout XML (Hosting.LayoutBuilder) and menus from its menu XML.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.App;
using Android.Hosting;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        int id = -1;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }

        public Context Context { get; }

        public virtual int Id
        {
            get => id;
            set { id = value; IdName = ResourceIndex.IdName(value); }
        }

        // The id's resource name ("@+id/name"): views are found by id value or by this name.
        internal string IdName { get; private set; }
        internal void SetIdByName(string name) { IdName = name; id = ResourceIndex.IdValue(name); }

        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;
        public float Alpha { get; set; } = 1f;
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public Drawable Background { get; set; }
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        /// <summary>
        /// Every view here reports the host's screen size, or 0 without a host, whatever its place
        /// in the tree; Android returns the size each view was given in layout.
        /// </summary>
        public int Width => AndroidHost.Current?.ScreenWidth ?? 0;
        public int Height => AndroidHost.Current?.ScreenHeight ?? 0;

        bool focused;
        public bool IsFocused => focused;
        public bool HasFocus => focused;
        /// <summary>
        /// Only Focusable is checked here, and no other view loses focus, so several views can
        /// report IsFocused at once; Android also needs the view visible and enabled, and takes
        /// focus from the view that held it.
        /// </summary>
        public virtual bool RequestFocus() { focused = Focusable; return focused; }
        public virtual void ClearFocus() => focused = false;

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }
        EventHandler click;
        IOnClickListener clickListener;

        public void SetOnClickListener(IOnClickListener listener) { clickListener = listener; Clickable = listener != null || Clickable; }

        /// <summary>
        /// Here the Click handlers and the listener are kept apart and both run; in Xamarin.Android
        /// the Click event is carried by the view's single OnClickListener, so SetOnClickListener
        /// replaces it.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (click == null && clickListener == null) return false;
            click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return true;
        }

        public bool Post(Action action)
        {
            var host = AndroidHost.Current;
            if (host == null) return false;
            host.Post(action);
            return true;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id)
        {
            if (id == -1 || id == 0) return null;
            return FindViewTraversal(id, ResourceIndex.IdName(id));
        }

        internal virtual View FindViewTraversal(int id, string name) =>
            (this.id == id || (name != null && IdName == name)) ? this : null;

        protected internal virtual void OnFinishInflate() { }

        /// <summary>
        /// A disabled view gets no OnTouchEvent call here; Android still calls onTouchEvent, where
        /// a disabled clickable view consumes the event without reacting.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => Enabled && OnTouchEvent(e);
        /// <summary>
        /// Touches never produce a click in this stub; Android's default onTouchEvent consumes
        /// events on clickable views and calls performClick when the touch lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnFocusChangeListener
        {
            void OnFocusChange(View v, bool hasFocus);
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        internal IReadOnlyList<View> Children => children;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            // Here an index past ChildCount is appended, as a negative one is; Android appends
            // only for a negative index and throws IndexOutOfBoundsException past the end.
            if (index < 0 || index > children.Count) children.Add(child);
            else children.Insert(index, child);
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        internal override View FindViewTraversal(int id, string name)
        {
            var self = base.FindViewTraversal(id, name);
            if (self != null) return self;
            foreach (var c in children)
            {
                var found = c.FindViewTraversal(id, name);
                if (found != null) return found;
            }
            return null;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent e) => false;

        // Forwards the event to the child on the path to the touched view; handles it itself when it is the target
        // or intercepts it.
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (!OnInterceptTouchEvent(e))
            {
                var child = e.NextOnPath(this);
                if (child != null) return child.DispatchTouchEvent(e);
            }
            return OnTouchEvent(e);
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        Mask = 255
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        readonly IReadOnlyList<View> path;

        internal MotionEvent(MotionEventActions action, float x, float y, IReadOnlyList<View> path)
        {
            Action = action;
            this.x = x;
            this.y = y;
            this.path = path;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action;
        public float GetX() => x;
        public float GetY() => y;
        /// <summary>
        /// GetX and GetY give the same numbers as RawX and RawY here; in Android the former are
        /// relative to the receiving view and the raw values to the screen.
        /// </summary>
        public float RawX => x;
        public float RawY => y;

        internal View NextOnPath(View from)
        {
            int i = -1;
            for (int k = 0; k < path.Count; k++) if (ReferenceEquals(path[k], from)) i = k;
            return i >= 0 && i + 1 < path.Count ? path[i + 1] : null;
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater FromContext(Context context) => new ContextLayoutInflater(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = LayoutBuilder.Inflate(Context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        sealed class ContextLayoutInflater : LayoutInflater
        {
            public ContextLayoutInflater(Context context) : base(context) { }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        bool IsChecked { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetChecked(bool isChecked);
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
        void RemoveItem(int id);
        bool HasVisibleItems { get; }
    }

    sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, ResourceIndex.IdName(itemId)) { Title = title };
            Items.Add(item);
            return item;
        }

        internal MenuItem AddByName(string idName, string title)
        {
            var item = new MenuItem(idName == null ? 0 : ResourceIndex.IdValue(idName), idName) { Title = title };
            Items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id)
        {
            var name = ResourceIndex.IdName(id);
            return Items.FirstOrDefault(i => i.ItemId == id || (name != null && i.IdName == name));
        }

        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public void Clear() => Items.Clear();
        public void RemoveItem(int id) { var i = FindItem(id); if (i != null) Items.Remove((MenuItem)i); }
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
    }

    sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string idName) { ItemId = id; IdName = idName; }
        public int ItemId { get; }
        internal string IdName { get; }
        public string Title { get; set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }

        public virtual void Inflate(int menuRes, IMenu menu) => LayoutBuilder.InflateMenu(context, menuRes, menu);
    }
}
