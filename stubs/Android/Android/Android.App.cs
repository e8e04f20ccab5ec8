// Stand-in for Android.App: activities (their lifecycle is run by AndroidHost), the application context, dialogs and
// alert dialogs (shown by the host as windows above the activity).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application() : base(null) { }

        // The application context of the running app.
        public static Context Context => AndroidHost.Current?.Application;

        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal State LifecycleState = State.New;
        internal readonly FrameLayout ContentRoot;
        internal readonly List<Dialog> Windows = new List<Dialog>();
        internal Menu OptionsMenu;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Activity Caller;
        internal AndroidX.Fragment.App.Fragment CallerFragment;
        internal int RequestCode = -1;
        internal readonly List<Action> PendingResults = new List<Action>();
        string title;

        public Activity() : base(null)
        {
            ContentRoot = new FrameLayout(this);
            ContentRoot.SetIdByName("content");
            title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
        }

        public Intent Intent { get; set; }
        public Application Application => AndroidHost.Current?.Application;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => LifecycleState == State.Destroyed;
        internal bool IsStarted => LifecycleState == State.Started || LifecycleState == State.Resumed || LifecycleState == State.Paused;
        internal bool IsResumed => LifecycleState == State.Resumed;

        public string Title
        {
            get => title;
            set => title = value;
        }

        public MenuInflater MenuInflater => new MenuInflater(this);
        public LayoutInflater LayoutInflater => LayoutInflater.FromContext(this);

        // The fragments of the activity (FragmentActivity has them).
        internal virtual AndroidX.Fragment.App.FragmentManager FragmentsOrNull => null;

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public void RequestPermissions(string[] permissions, int requestCode) =>
            Host.RequestPermissions(this, null, permissions, requestCode);

        public void InvalidateOptionsMenu() => Host.InvalidateOptionsMenu(this);

        public virtual void SetContentView(int layoutResID)
        {
            ContentRoot.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, ContentRoot, true);
        }

        public virtual void SetContentView(View view)
        {
            ContentRoot.RemoveAllViews();
            ContentRoot.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View => ContentRoot.FindViewById<T>(id);
        public View FindViewById(int id) => ContentRoot.FindViewById(id);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.QueueFinish(this);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => Host.QueueLaunch(intent, this, null, requestCode);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        // As Android: runs at once on the UI thread, else is posted to it.
        public void RunOnUiThread(Action action) => Host.RunOnUiThread(action);

        public override string ToString() => GetType().Name;
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        IDialogInterfaceOnDismissListener dismissListener;

        /// <summary>
        /// Context keeps the passed context as it is, whereas Android's Dialog wraps it in a themed
        /// context.
        /// </summary>
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        internal string Title { get; private set; }
        internal View ContentView { get; private set; }
        internal AndroidX.Fragment.App.DialogFragment Owner { get; set; }
        internal bool Cancelable { get; private set; } = true;

        public virtual void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(View view) => ContentView = view;
        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.FromContext(Context).Inflate(layoutResID, null);
        public T FindViewById<T>(int id) where T : View => (T)ContentView?.FindViewById(id);
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Context.Host.OpenWindow(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Context.Host.CloseWindow(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
            Owner?.DialogDismissed(this);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Owner?.OnCancel(this);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        internal readonly SortedDictionary<int, (string Text, Action<AlertDialog, int> Handler)> Buttons =
            new SortedDictionary<int, (string, Action<AlertDialog, int>)>();

        protected internal AlertDialog(Context context) : base(context) { }

        internal string Message { get; private set; }
        public void SetMessage(string message) => Message = message;

        internal void ClickButton(int which)
        {
            Buttons[which].Handler?.Invoke(this, which);
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { dialog.SetMessage(message?.ToString()); return this; }
            public Builder SetView(View view) { dialog.SetContentView(view); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dialog.SetOnDismissListener(listener); return this; }

            Builder Button(int which, string text, Action<AlertDialog, int> handler)
            {
                dialog.Buttons[which] = (text, handler);
                return this;
            }

            static Action<AlertDialog, int> Of(EventHandler<DialogClickEventArgs> h) => h == null ? null : (d, w) => h(d, new DialogClickEventArgs(w));
            static Action<AlertDialog, int> Of(IDialogInterfaceOnClickListener l) => l == null ? null : (d, w) => l.OnClick(d, w);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(ButtonPositive, text, Of(handler));
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Button(ButtonPositive, text, Of(listener));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(ButtonNegative, text, Of(handler));
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => Button(ButtonNegative, text, Of(listener));

            /// <summary>
            /// Create hands back the one dialog the builder made in its constructor, so repeated
            /// Create or Show calls give the same instance and later setter calls change it,
            /// whereas Android's create builds a new dialog each time; a second Show on a dialog
            /// that is showing does nothing because Dialog.Show returns while IsShowing is set.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
