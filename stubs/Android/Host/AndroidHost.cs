// The Android host stand-in: where Android would run the app, this class does. It starts the launcher activity, runs
// activity and fragment lifecycles, keeps the activity stack and the windows above it, pumps the UI thread's queue
// until the app is idle, prints the screen as text and carries out commands (AndroidHost.Commands.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Hosting;
using Android.Locations;
using Android.Util;
using Android.Views;
using Android.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Android.App
{
    public sealed partial class AndroidHost
    {
        static AndroidHost current;

        HostSyncContext context;
        readonly List<Activity> stack = new List<Activity>();
        List<(Intent Intent, Activity Caller, Fragment Fragment, int RequestCode)> pendingLaunches = new List<(Intent, Activity, Fragment, int)>();
        readonly HashSet<ListView> layoutRequests = new HashSet<ListView>();
        readonly HashSet<Activity> menuRequests = new HashSet<Activity>();
        readonly Dictionary<string, SharedPreferencesFile> preferences = new Dictionary<string, SharedPreferencesFile>();
        readonly List<string> notes = new List<string>();
        ExceptionDispatchInfo crash;
        bool exitRequested;
        int exitStatus;
        bool started;
        Thread uiThread;
        bool pumping;

        public AndroidHost(string dataFolder, string language = "de")
        {
            DataFolder = Path.GetFullPath(dataFolder ?? throw new ArgumentNullException(nameof(dataFolder)));
            Language = language ?? throw new ArgumentNullException(nameof(language));
        }

        // The running host (the last one started or used).
        public static AndroidHost Current => current;
        internal static AndroidHost Require => current ?? throw new InvalidOperationException("No AndroidHost is running.");

        // The app's files folder (its HOME, and SpecialFolder.Personal); shared preferences go to <DataFolder>/shared_prefs.
        public string DataFolder { get; }
        public string Language { get; }

        // Settings; change them before Start.
        public string AppFolder { get; set; } = AppContext.BaseDirectory;
        public string PackageName { get; set; } = "com.example.briroro";
        public string VersionName { get; set; } = "1.0.0";
        public long VersionCode { get; set; } = 1;
        /// <summary>
        /// Android derives this ID from the device, the user and the app's signing key. Here it is
        /// this fixed default unless it is set before Start.
        /// </summary>
        public string AndroidId { get; set; } = "3b2f4e6a1c9d8e70";
        public int ScreenWidth { get; set; } = 1080;
        public int ScreenHeight { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(100);
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(30);

        public Application Application { get; private set; }
        public Activity CurrentActivity => stack.LastOrDefault();
        public IReadOnlyList<Activity> Activities => stack.ToList();

        internal AppFiles Files { get; private set; }
        internal Resources AppResources { get; private set; }
        internal AssetManager Assets { get; private set; }
        internal PackageManager PackageManagerInstance { get; } = new PackageManager();
        internal LocationManager LocationManager { get; } = new LocationManager();
        internal ContentResolver ContentResolverInstance { get; } = new ContentResolver();

        public void Start(Type launcherActivity)
        {
            if (started) throw new InvalidOperationException("The host has already started an app.");
            if (launcherActivity == null || !typeof(Activity).IsAssignableFrom(launcherActivity))
                throw new ArgumentException("The launcher must be an Activity type.", nameof(launcherActivity));
            started = true;
            current = this;

            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("HOME", DataFolder);
            // .NET finds SpecialFolder.Personal through the XDG user dirs; point it at the files folder itself.
            var key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(DataFolder))).Substring(0, 16);
            var xdg = Path.Combine(Path.GetTempPath(), "androidhost-xdg", key);
            Directory.CreateDirectory(xdg);
            File.WriteAllText(Path.Combine(xdg, "user-dirs.dirs"), $"XDG_DOCUMENTS_DIR=\"{DataFolder}\"\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            Java.Util.Locale.Default = new Java.Util.Locale(Language);

            ReadManifest();
            ResourceIndex.LoadReferences(launcherActivity.Assembly);
            ResourceIndex.LoadReferences(Assembly.GetEntryAssembly());
            Files = new AppFiles(AppFolder);
            var metrics = new DisplayMetrics
            {
                Density = Density,
                ScaledDensity = Density,
                DensityDpi = (int)(160 * Density),
                WidthPixels = ScreenWidth,
                HeightPixels = ScreenHeight
            };
            AppResources = new Resources(Files, new Configuration { Locale = Java.Util.Locale.Default }, metrics);
            Assets = new AssetManager(Path.Combine(AppFolder, "Assets"));
            context = new HostSyncContext();
            Application = new Application();
            Post(Application.OnCreate);
            QueueLaunch(new Intent(Application, launcherActivity), null, null, -1);
            Settle();
        }

        // The app's manifest (copied beside the app's files by its build) names its package and version.
        void ReadManifest()
        {
            var path = Path.Combine(AppFolder, "AndroidManifest.xml");
            if (!File.Exists(path)) return;
            var manifest = System.Xml.Linq.XDocument.Load(path).Root;
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            PackageName = (string)manifest.Attribute("package") ?? PackageName;
            VersionName = (string)manifest.Attribute(android + "versionName") ?? VersionName;
            VersionCode = (long?)manifest.Attribute(android + "versionCode") ?? VersionCode;
        }

        #region UI thread

        internal void Post(Action action) => context.Post(_ => action(), null);

        internal void RunOnUiThread(Action action)
        {
            if (pumping && Thread.CurrentThread == uiThread) action();
            else Post(action);
        }

        bool HasOpenDialog => CurrentActivity?.Windows.Count > 0;

        // Runs the UI thread's queue until the app is idle: nothing queued, no async method it started running (unless it
        // waits for the user in an open dialog), no task it handed to the pool running, and nothing posted for
        // QuietPeriod (unless `quiet` is false and no work was queued). Rethrows what the app threw.
        void Settle(bool quiet = true)
        {
            var previous = SynchronizationContext.Current;
            uiThread = Thread.CurrentThread;
            pumping = true;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            var lastWork = TimeSpan.Zero;
            try
            {
                while (true)
                {
                    var ctx = context;
                    ctx.PumpThread = uiThread;
                    SynchronizationContext.SetSynchronizationContext(ctx);
                    if (exitRequested)
                    {
                        EndProcess();
                        continue;
                    }
                    if (ctx.TryTake(out var work))
                    {
                        try { work.Callback(work.State); }
                        catch (Exception e) { crash = ExceptionDispatchInfo.Capture(e); }
                        lastWork = clock.Elapsed;
                        if (crash != null)
                        {
                            var c = crash;
                            crash = null;
                            c.Throw();
                        }
                        if (clock.Elapsed > IdleTimeout)
                            throw new TimeoutException($"The app kept the UI thread busy for more than {IdleTimeout.TotalSeconds} s.");
                        continue;
                    }
                    bool waiting = ctx.OutstandingOperations + ctx.AsyncMethods > 0 && !HasOpenDialog || ctx.BackgroundTasks > 0;
                    if (!quiet && lastWork == TimeSpan.Zero && !waiting) break;
                    if (clock.Elapsed - lastWork >= QuietPeriod && ctx.SinceLastPost >= QuietPeriod && !waiting) break;
                    if (clock.Elapsed > IdleTimeout)
                    {
                        if (waiting)
                            throw new TimeoutException($"The app did not become idle within {IdleTimeout.TotalSeconds} s: {ctx.OutstandingOperations + ctx.AsyncMethods + ctx.BackgroundTasks} async operation(s) still running.");
                        break;
                    }
                    ctx.WaitForWork(10);
                }
            }
            finally
            {
                pumping = false;
                context.PumpThread = null;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        internal void RequestLayout(ListView list)
        {
            lock (layoutRequests)
            {
                if (!layoutRequests.Add(list) || layoutRequests.Count > 1) return;
            }
            Post(() =>
            {
                List<ListView> lists;
                lock (layoutRequests)
                {
                    lists = layoutRequests.ToList();
                    layoutRequests.Clear();
                }
                foreach (var l in lists) l.Layout();
            });
        }

        #endregion

        #region Activities

        internal void QueueLaunch(Intent intent, Activity caller, Fragment fragment, int requestCode)
        {
            // A web address to view goes to the device's browser, which is not here: the host prints the address.
            if (intent?.ActivityType == null && intent?.Action == Intent.ActionView && intent.Data?.Scheme is "http" or "https")
            {
                Note($"the browser opens {intent.Data}");
                return;
            }
            // Any intent that names no activity class throws here, other than the web address case
            // above. Android would first look for a matching intent filter among the installed
            // apps before throwing ActivityNotFoundException.
            if (intent?.ActivityType == null)
                throw new ActivityNotFoundException($"No Activity found to handle {intent}");
            if (!typeof(Activity).IsAssignableFrom(intent.ActivityType))
                throw new ActivityNotFoundException($"{intent.ActivityType.FullName} is no Activity");
            pendingLaunches.Add((new Intent(intent), caller, fragment, requestCode));
            Post(LaunchPending);
        }

        void LaunchPending()
        {
            var launches = pendingLaunches;
            pendingLaunches = new List<(Intent, Activity, Fragment, int)>();
            foreach (var l in launches) Launch(l.Intent, l.Caller, l.Fragment, l.RequestCode);
        }

        void Launch(Intent intent, Activity caller, Fragment fragment, int requestCode)
        {
            // Only NewTask together with ClearTask, ClearTop and SingleTop change how the stack is
            // handled here. Other intent flags and the launch modes declared in the manifest are
            // ignored, while Android honours them.
            if (intent.Flags.HasFlag(ActivityFlags.NewTask) && intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var a in Enumerable.Reverse(stack).ToList())
                {
                    stack.Remove(a);
                    Destroy(a);
                }
            }
            // ClearTop: the activities above a running instance finish; with SingleTop that instance gets the intent.
            var running = intent.Flags.HasFlag(ActivityFlags.ClearTop) ? stack.LastOrDefault(a => a.GetType() == intent.ActivityType) : null;
            if (running != null)
            {
                foreach (var a in Enumerable.Reverse(stack).TakeWhile(a => a != running).ToList()) Finish(a);
                if (intent.Flags.HasFlag(ActivityFlags.SingleTop))
                {
                    running.Intent = intent;
                    running.OnNewIntent(intent);
                    return;
                }
            }
            Activity activity;
            try { activity = (Activity)Activator.CreateInstance(intent.ActivityType); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            activity.AttachBaseContext(Application);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.CallerFragment = fragment;
            activity.RequestCode = requestCode;

            var previous = CurrentActivity;
            if (previous != null && previous.IsResumed) Pause(previous);
            stack.Add(activity);
            activity.OnCreate(null);
            activity.LifecycleState = Activity.State.Created;
            if (!activity.IsFinishing)
            {
                StartActivity(activity);
                Resume(activity);
            }
            if (previous != null && stack.Contains(previous) && previous.IsStarted) Stop(previous);
        }

        void StartActivity(Activity a)
        {
            if (a.LifecycleState == Activity.State.Stopped) a.OnRestart();
            a.OnStart();
            a.LifecycleState = Activity.State.Started;
            a.FragmentsOrNull?.DispatchStart();
        }

        void Resume(Activity a)
        {
            foreach (var deliver in a.PendingResults.ToList()) deliver();
            a.PendingResults.Clear();
            a.OnResume();
            a.LifecycleState = Activity.State.Resumed;
            a.FragmentsOrNull?.DispatchResume();
            if (a.OptionsMenu == null) BuildOptionsMenu(a);
        }

        void Pause(Activity a)
        {
            a.FragmentsOrNull?.DispatchPause();
            a.OnPause();
            a.LifecycleState = Activity.State.Paused;
        }

        void Stop(Activity a)
        {
            a.FragmentsOrNull?.DispatchStop();
            a.OnStop();
            a.LifecycleState = Activity.State.Stopped;
        }

        void Destroy(Activity a)
        {
            if (a.IsDestroyed) return;
            if (a.IsResumed) Pause(a);
            if (a.IsStarted) Stop(a);
            a.FragmentsOrNull?.DispatchDestroy();
            foreach (var w in a.Windows.ToList()) w.Dismiss();
            a.Windows.Clear();
            a.OnDestroy();
            a.LifecycleState = Activity.State.Destroyed;
        }

        internal void QueueFinish(Activity activity) => Post(() => Finish(activity));

        void Finish(Activity a)
        {
            if (a.IsDestroyed || !stack.Contains(a)) return;
            bool top = a == CurrentActivity;
            if (a.IsResumed) Pause(a);
            stack.Remove(a);
            var caller = a.Caller;
            if (a.RequestCode >= 0 && caller != null && !caller.IsDestroyed)
            {
                int code = a.RequestCode;
                var result = a.ResultCode;
                var data = a.ResultData;
                var fragment = a.CallerFragment;
                caller.PendingResults.Add(() =>
                {
                    if (fragment != null && fragment.IsAdded) fragment.OnActivityResult(code, (int)result, data);
                    else caller.OnActivityResult(code, result, data);
                });
            }
            if (top)
            {
                var next = CurrentActivity;
                if (next != null)
                {
                    if (!next.IsStarted) StartActivity(next);
                    Resume(next);
                }
            }
            Destroy(a);
        }

        // Runtime.Exit: the app's process ends. Its activities are dropped without callbacks, what it still posts is
        // lost, and the activities it asked for before (e.g. a restart) are started in a new process.
        internal void RequestExit(int status)
        {
            exitRequested = true;
            exitStatus = status;
        }

        void EndProcess()
        {
            exitRequested = false;
            context.Kill();
            context = new HostSyncContext();
            foreach (var a in stack)
            {
                a.LifecycleState = Activity.State.Destroyed;
                a.Windows.Clear();
            }
            stack.Clear();
            lock (layoutRequests) layoutRequests.Clear();
            menuRequests.Clear();
            notes.Add($"the app ended its process (exit {exitStatus})");
            Application = new Application();
            Post(Application.OnCreate);
            pendingLaunches = pendingLaunches.Select(l => (l.Intent, (Activity)null, (Fragment)null, -1)).ToList();
            if (pendingLaunches.Count > 0) Post(LaunchPending);
        }

        // The device has no location fix (no location provider), so it does not grant location permissions.
        internal static Permission PermissionOf(string permission) =>
            permission.Contains("LOCATION") ? Permission.Denied : Permission.Granted;

        /// <summary>
        /// Android asks the user about dangerous permissions in a dialog and reports the answer
        /// later. Here no dialog opens: each answer comes from PermissionOf alone and is posted to
        /// the fragment, or else the activity, on the next pump.
        /// </summary>
        internal void RequestPermissions(Activity activity, Fragment fragment, string[] permissions, int requestCode)
        {
            var granted = permissions.Select(PermissionOf).ToArray();
            Post(() =>
            {
                if (fragment != null) fragment.OnRequestPermissionsResult(requestCode, permissions, granted);
                else activity.OnRequestPermissionsResult(requestCode, permissions, granted);
            });
        }

        void BuildOptionsMenu(Activity a)
        {
            var menu = new Menu();
            bool show = a.OnCreateOptionsMenu(menu);
            a.FragmentsOrNull?.DispatchCreateOptionsMenu(menu, a.MenuInflater);
            if (!show) menu.Clear();
            a.OptionsMenu = menu;
        }

        internal void InvalidateOptionsMenu(Activity a)
        {
            if (!menuRequests.Add(a)) return;
            Post(() =>
            {
                menuRequests.Remove(a);
                if (!a.IsDestroyed && a.LifecycleState != Activity.State.New) BuildOptionsMenu(a);
            });
        }

        #endregion

        #region Windows, preferences

        internal void OpenWindow(Dialog dialog)
        {
            // Android refuses to show a dialog whose context is not an activity. Here such a
            // dialog is attached to the top activity instead. With no activity at all, this throws
            // InvalidOperationException rather than Android's WindowManager.BadTokenException.
            var owner = dialog.Context as Activity ?? CurrentActivity
                ?? throw new InvalidOperationException("Unable to add window -- there is no activity to show the dialog on.");
            owner.Windows.Add(dialog);
        }

        internal void CloseWindow(Dialog dialog)
        {
            foreach (var a in stack) a.Windows.Remove(dialog);
        }

        internal ISharedPreferences GetSharedPreferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var p))
                    preferences[name] = p = new SharedPreferencesFile(Path.Combine(DataFolder, "shared_prefs", name + ".xml"));
                return p;
            }
        }

        #endregion
    }
}
