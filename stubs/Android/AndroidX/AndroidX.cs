// Stand-in for the AndroidX libraries the app uses: AppCompat (AppCompatActivity, Toolbar, SearchView) and Fragment
// (Fragment, DialogFragment, FragmentActivity, FragmentManager). Transactions run at once when committed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }

        public FragmentManager SupportFragmentManager { get; }
        internal override FragmentManager FragmentsOrNull => SupportFragmentManager;
    }

    public class Fragment : Java.Lang.Object
    {
        internal enum State { Detached, Created, Started, Resumed }

        internal State FragmentState = State.Detached;
        internal FragmentManager Manager;
        internal ViewGroup Container;

        public Fragment() { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        public bool IsAdded => Activity != null;
        public bool IsHidden { get; internal set; }
        public bool IsResumed => FragmentState == State.Resumed;
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible && View.Parent != null;
        public FragmentManager FragmentManager => Manager;
        public FragmentManager ParentFragmentManager => Manager ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not associated with a fragment manager.");

        public Resources Resources =>
            (Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.")).Resources;

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnLowMemory() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        FragmentActivity Attached => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to Activity");

        public void StartActivity(Intent intent) => AndroidHost.Require.QueueLaunch(intent, Attached, null, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.Require.QueueLaunch(intent, Attached, this, requestCode);
        public void RequestPermissions(string[] permissions, int requestCode) => AndroidHost.Require.RequestPermissions(Attached, this, permissions, requestCode);
        /// <summary>
        /// Always false in this stub. The library returns true after the user has denied the
        /// permission without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public override string ToString() => GetType().Name;
    }

    public class DialogFragment : Fragment
    {
        public DialogFragment() { }

        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { }

        /// <summary>
        /// Adds and creates the fragment at once. The library's Show commits a transaction, so
        /// there the fragment is added only when that transaction runs.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag) => manager.AddDialog(this, tag);

        public virtual void Dismiss() => Dialog?.Dismiss();

        internal void CreateDialog()
        {
            Dialog = OnCreateDialog(null);
            Dialog.Owner = this;
            Dialog.SetCancelable(Cancelable);
        }

        internal void DialogDismissed(Dialog dialog)
        {
            OnDismiss(dialog);
            Manager?.Remove(this);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        FragmentTransaction Op(Action op) { ops.Add(op); return this; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() => manager.Add(fragment, containerViewId, tag, false));
        public FragmentTransaction Add(Fragment fragment, string tag) => Op(() => manager.Add(fragment, 0, tag, false));
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(() => manager.Add(fragment, containerViewId, tag, true));
        public FragmentTransaction Remove(Fragment fragment) => Op(() => manager.Remove(fragment));
        public FragmentTransaction Show(Fragment fragment) => Op(() => manager.SetHidden(fragment, false));
        public FragmentTransaction Hide(Fragment fragment) => Op(() => manager.SetHidden(fragment, true));

        /// <summary>
        /// Commit runs every queued operation at once and returns 0. The library's Commit only
        /// schedules the transaction to run later on the main thread, and it returns a negative
        /// number when the transaction was not added to the back stack.
        /// </summary>
        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            foreach (var op in ops) op();
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() => Commit();
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        public IList<Fragment> Fragments => added.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        /// <summary>
        /// Always false here, since Commit leaves nothing pending. The library runs any queued
        /// transactions here and returns true when it ran some.
        /// </summary>
        public bool ExecutePendingTransactions() => false;

        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id)
        {
            var name = Android.Hosting.ResourceIndex.IdName(id);
            return added.LastOrDefault(f => f.Id == id || (name != null && f.Container != null && f.Container.IdName == name));
        }

        void AttachAndCreate(Fragment f, string tag)
        {
            if (f.IsAdded) throw new Java.Lang.IllegalStateException($"Fragment already added: {f}");
            f.Manager = this;
            f.Activity = activity;
            f.Tag = tag;
            f.IsHidden = false;
            added.Add(f);
            f.OnAttach(activity);
            // OnCreate, OnCreateView and OnViewCreated always get a null bundle here, because
            // fragments are never recreated from saved state. The library passes the saved bundle
            // when it restores a fragment.
            f.OnCreate(null);
            f.FragmentState = Fragment.State.Created;
        }

        internal void Add(Fragment f, int containerId, string tag, bool replace)
        {
            ViewGroup container = null;
            if (containerId != 0)
            {
                container = activity.FindViewById(containerId) as ViewGroup
                    ?? throw new Java.Lang.IllegalArgumentException(
                        $"No view found for id 0x{containerId:x} ({Android.Hosting.ResourceIndex.IdName(containerId) ?? "?"}) for fragment {f}");
                if (replace)
                    foreach (var old in added.Where(o => o.Container == container).ToList())
                        Remove(old);
            }
            AttachAndCreate(f, tag);
            f.Id = containerId;
            f.Container = container;
            var view = f.OnCreateView(LayoutInflater.FromContext(activity), container, null);
            f.View = view;
            if (view != null)
            {
                container?.AddView(view);
                f.OnViewCreated(view, null);
            }
            CatchUp(f);
        }

        internal void AddDialog(DialogFragment f, string tag)
        {
            AttachAndCreate(f, tag);
            f.CreateDialog();
            var view = f.OnCreateView(LayoutInflater.FromContext(activity), null, null);
            f.View = view;
            if (view != null)
            {
                f.Dialog.SetContentView(view);
                f.OnViewCreated(view, null);
            }
            CatchUp(f);
        }

        void CatchUp(Fragment f)
        {
            if (activity.IsStarted) Start(f);
            if (activity.IsResumed) Resume(f);
            if (f.HasOptionsMenu) activity.InvalidateOptionsMenu();
        }

        void Start(Fragment f)
        {
            if (f.FragmentState != Fragment.State.Created) return;
            f.OnStart();
            f.FragmentState = Fragment.State.Started;
            if (f is DialogFragment d && d.Dialog != null && !d.Dialog.IsShowing && f.IsAdded) d.Dialog.Show();
        }

        void Resume(Fragment f)
        {
            if (f.FragmentState != Fragment.State.Started) return;
            f.OnResume();
            f.FragmentState = Fragment.State.Resumed;
        }

        void Pause(Fragment f)
        {
            if (f.FragmentState != Fragment.State.Resumed) return;
            f.OnPause();
            f.FragmentState = Fragment.State.Started;
        }

        void Stop(Fragment f)
        {
            if (f.FragmentState != Fragment.State.Started) return;
            f.OnStop();
            f.FragmentState = Fragment.State.Created;
        }

        internal void Remove(Fragment f)
        {
            if (!added.Contains(f)) return;
            Pause(f);
            Stop(f);
            added.Remove(f);
            if (f is DialogFragment d && d.Dialog != null && d.Dialog.IsShowing)
            {
                d.Dialog.Owner = null;
                d.Dialog.Dismiss();
            }
            if (f.View != null)
            {
                f.OnDestroyView();
                (f.View.Parent as ViewGroup)?.RemoveView(f.View);
            }
            f.OnDestroy();
            f.OnDetach();
            f.FragmentState = Fragment.State.Detached;
            f.View = null;
            f.Container = null;
            f.Activity = null;
            f.Manager = null;
        }

        internal void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }

        internal void DispatchStart() { foreach (var f in added.ToList()) Start(f); }
        internal void DispatchResume() { foreach (var f in added.ToList()) Resume(f); }
        internal void DispatchPause() { foreach (var f in added.ToList()) Pause(f); }
        internal void DispatchStop() { foreach (var f in added.ToList()) Stop(f); }
        internal void DispatchDestroy() { foreach (var f in added.ToList()) Remove(f); }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var f in added.ToList())
                if (f.HasOptionsMenu && !f.IsHidden) f.OnCreateOptionsMenu(menu, inflater);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item) =>
            added.ToList().Any(f => f.HasOptionsMenu && !f.IsHidden && f.OnOptionsItemSelected(item));
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar actionBar;

        public ActionBar SupportActionBar => actionBar;
        internal AndroidX.AppCompat.Widget.Toolbar SupportToolbar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportToolbar = toolbar;
            actionBar = toolbar == null ? null : new ActionBar(this);
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        internal ActionBar(Activity activity) { this.activity = activity; }

        public string Title
        {
            get => activity.Title;
            set => activity.Title = value;
        }

        internal bool HomeAsUp { get; private set; }
        /// <summary>
        /// Only records the flag. The library also shows the up arrow in the action bar.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Title { get; set; }
        public IMenu Menu { get; } = new Menu();

        public virtual void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        internal bool PerformMenuItemClick(IMenuItem item)
        {
            if (MenuItemClick == null) return false;
            var e = new MenuItemClickEventArgs(true, item);
            MenuItemClick(this, e);
            return e.Handled;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }

    public class SearchView : LinearLayout
    {
        readonly ImageView closeButton;
        IOnQueryTextListener queryTextListener;
        View.IOnFocusChangeListener focusListener;
        string query = "";

        public SearchView(Context context) : this(context, null) { }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // AppCompat's own close button inside the search view ("search_close_btn"), shown while there is a query.
            closeButton = new ImageButton(context) { Visibility = ViewStates.Gone };
            closeButton.SetIdByName("search_close_btn");
            closeButton.ImageName = "abc_ic_clear_material";
            AddView(closeButton);
            Focusable = true;
        }

        public string Query => query;
        public string QueryHint { get; set; }
        /// <summary>
        /// Setting this only stores the value. In the library, setting Iconified collapses or
        /// expands the view.
        /// </summary>
        public bool Iconified { get; set; }
        public bool SubmitButtonEnabled { get; set; }
        internal bool IconifiedByDefault { get; private set; } = true;

        public virtual void SetIconifiedByDefault(bool iconified) => IconifiedByDefault = iconified;
        public virtual void SetOnQueryTextListener(IOnQueryTextListener listener) => queryTextListener = listener;
        public virtual void SetOnQueryTextFocusChangeListener(View.IOnFocusChangeListener listener) => focusListener = listener;

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        /// <summary>
        /// Both the listener and the event get every call here, even when the query has not
        /// changed. The library's SearchView calls OnQueryTextChange only when the text differs
        /// from the previous query.
        /// </summary>
        public void SetQuery(string query, bool submit)
        {
            this.query = query ?? "";
            closeButton.Visibility = this.query.Length > 0 ? ViewStates.Visible : ViewStates.Gone;
            queryTextListener?.OnQueryTextChange(this.query);
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(true, this.query));
            if (submit) Submit();
        }

        /// <summary>
        /// Submits even an empty or blank query. The library's SearchView ignores a submit when the
        /// trimmed query is empty.
        /// </summary>
        internal void Submit()
        {
            queryTextListener?.OnQueryTextSubmit(query);
            QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(true, query));
        }

        public override bool RequestFocus()
        {
            bool had = HasFocus;
            base.RequestFocus();
            if (!had && HasFocus) focusListener?.OnFocusChange(this, true);
            return HasFocus;
        }

        public override void ClearFocus()
        {
            bool had = HasFocus;
            base.ClearFocus();
            if (had) focusListener?.OnFocusChange(this, false);
        }

        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText)
            {
                Handled = handled;
                NewText = newText;
            }

            public bool Handled { get; set; }
            public string NewText { get; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query)
            {
                Handled = handled;
                Query = query;
            }

            public bool Handled { get; set; }
            public string Query { get; }
        }
    }
}
