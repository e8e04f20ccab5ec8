// Stand-in for Android.Content (Context, Intent, dialogs' listener types, shared preferences), Android.Content.PM
// (package info from the host's settings, permissions: always granted), Android.Content.Res (strings of the app's
// strings.xml per locale, assets, configuration), Android.Net.Uri (an intent's address), Android.Provider (the device
// id).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string LayoutInflaterService = "layout_inflater";

        internal static AndroidHost Host => AndroidHost.Current ?? throw new InvalidOperationException("No AndroidHost is running.");

        public virtual Resources Resources => Host.AppResources;
        public virtual AssetManager Assets => Host.Assets;
        public virtual string PackageName => Host.PackageName;
        public virtual PackageManager PackageManager => Host.PackageManagerInstance;
        public virtual Context ApplicationContext => Host.Application;
        public virtual ContentResolver ContentResolver => Host.ContentResolverInstance;

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// mode is not passed on: the host returns the file by name alone, so no mode throws here,
        /// whereas recent Android throws for the world-readable and world-writeable modes.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Host.GetSharedPreferences(name);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LocationService: return Host.LocationManager;
                case LayoutInflaterService: return Views.LayoutInflater.FromContext(this);
                default: return null;
            }
        }

        public virtual Permission CheckSelfPermission(string permission) => AndroidHost.PermissionOf(permission);

        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) =>
            new ConfigurationContext(this, new Resources(Host.Files, new Configuration(overrideConfiguration), Resources.DisplayMetrics));

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);

        public virtual void StartActivity(Intent intent) => Host.QueueLaunch(intent, this as Activity, null, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver() { }
    }

    public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class ContextWrapper : Context
    {
        /// <summary>
        /// Android's ContextWrapper passes each call on to its base context. Here the members
        /// inherited from Context go to the running host whatever BaseContext is, and only
        /// ConfigurationContext overrides one of them (Resources).
        /// </summary>
        public ContextWrapper(Context @base) { BaseContext = @base; }
        public Context BaseContext { get; private set; }
        internal void AttachBaseContext(Context @base) => BaseContext = @base;
    }

    sealed class ConfigurationContext : ContextWrapper
    {
        readonly Resources resources;
        public ConfigurationContext(Context @base, Resources resources) : base(@base) { this.resources = resources; }
        public override Resources Resources => resources;
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 32768,
        ClearTop = 67108864,
        NewTask = 268435456,
        SingleTop = 536870912,
        NoHistory = 1073741824
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ActivityType = type ?? throw new ArgumentNullException(nameof(type)); }
        public Intent(Intent o)
        {
            ActivityType = o.ActivityType;
            Action = o.Action;
            Data = o.Data;
            Flags = o.Flags;
            if (o.extras != null) extras = new Bundle(o.extras);
        }

        // The activity class the intent names (its ComponentName).
        public Type ActivityType { get; private set; }
        public string Action { get; set; }
        internal Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras => extras;

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetClass(Context packageContext, Type type) { ActivityType = type; return this; }

        Bundle E => extras ??= new Bundle();
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtras(Bundle bundle) { E.PutAll(bundle); return this; }

        public bool HasExtra(string name) => extras?.ContainsKey(name) ?? false;
        public int GetIntExtra(string name, int defaultValue) => extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public string GetStringExtra(string name) => extras?.GetString(name);

        public override string ToString() => $"Intent {{ {ActivityType?.Name ?? Action} flags={Flags} {extras} }}";
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        MultiProcess = 4,
        Append = 32768
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    // One preferences file <data folder>/shared_prefs/<name>.xml, in Android's format.
    sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SharedPreferencesFile(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            // Only string, int, long, float and boolean elements are read. Any other element, such
            // as Android's set of strings, is skipped without error and is lost at the next write,
            // since Apply rewrites the file from the values dictionary.
            foreach (var e in XDocument.Load(path).Root.Elements())
            {
                string name = (string)e.Attribute("name");
                string v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": values[name] = e.Value; break;
                    case "int": values[name] = int.Parse(v, CultureInfo.InvariantCulture); break;
                    case "long": values[name] = long.Parse(v, CultureInfo.InvariantCulture); break;
                    case "float": values[name] = float.Parse(v, CultureInfo.InvariantCulture); break;
                    case "boolean": values[name] = bool.Parse(v); break;
                }
            }
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out var v)) return defValue;
                if (v is T t) return t;
                throw new Java.Lang.ClassCastException($"{v.GetType().Name} cannot be cast to {typeof(T).Name}");
            }
        }

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);

        void Apply(bool clear, Dictionary<string, object> changes)
        {
            lock (values)
            {
                if (clear) values.Clear();
                foreach (var kv in changes)
                {
                    if (kv.Value == null) values.Remove(kv.Key);
                    else values[kv.Key] = kv.Value;
                }
                var root = new XElement("map");
                foreach (var kv in values.OrderBy(k => k.Key, StringComparer.Ordinal))
                {
                    switch (kv.Value)
                    {
                        case string s: root.Add(new XElement("string", new XAttribute("name", kv.Key), s)); break;
                        case int i: root.Add(new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", i))); break;
                        case long l: root.Add(new XElement("long", new XAttribute("name", kv.Key), new XAttribute("value", l))); break;
                        case float f: root.Add(new XElement("float", new XAttribute("name", kv.Key), new XAttribute("value", f.ToString("R", CultureInfo.InvariantCulture)))); break;
                        case bool b: root.Add(new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false"))); break;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(path);
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferencesFile file;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;

            public Editor(SharedPreferencesFile file) { this.file = file; }

            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// The pending changes and the clear flag stay in the editor after Commit or Apply, so
            /// a second call on the same editor applies them again, clearing the file again if
            /// Clear was called; Android empties an editor's edits on each commit. Commit returns
            /// true or throws the write's exception, whereas Android's commit returns false on a
            /// failed write.
            /// </summary>
            public bool Commit() { file.Apply(clear, changes); return true; }
            /// <summary>
            /// Apply writes the file at once on the calling thread, as Commit does, whereas
            /// Android's apply updates memory and writes to disk in the background.
            /// </summary>
            public void Apply() => file.Apply(clear, changes);
        }
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new System.ArgumentNullException(nameof(uriString)));

        internal string Scheme => text.IndexOf(':') is int i && i > 0 ? text.Substring(0, i) : null;

        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    using Android.Content;

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The device's settings: only its id (the host's AndroidId setting) is known.
            public static string GetString(ContentResolver resolver, string name) =>
                name == AndroidId ? Android.App.AndroidHost.Require.AndroidId : null;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        Signatures = 64,
        MetaData = 128
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public long LongVersionCode { get; internal set; }
        [Obsolete("deprecated")]
        public int VersionCode => (int)LongVersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }

        /// <summary>
        /// flags is ignored, so the result never has activities, signatures or meta data. Any name
        /// but the host's own package throws NameNotFoundException, whereas Android answers for
        /// every installed package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var host = Context.Host;
            if (packageName != host.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = host.PackageName, VersionName = host.VersionName, LongVersionCode = host.VersionCode };
        }

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Configuration() { Locale = Java.Util.Locale.Default; }
        public Configuration(Configuration o) { Locale = o?.Locale ?? Java.Util.Locale.Default; }
        public Java.Util.Locale Locale { get; set; }
        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
    }

    public class AssetManager : Java.Lang.Object
    {
        readonly string folder;
        internal AssetManager(string folder) { this.folder = folder; }

        string PathOf(string name) => Path.Combine(folder, name.Replace('\\', '/').TrimStart('/'));

        public Stream Open(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        public string[] List(string path)
        {
            var dir = PathOf(path ?? "");
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.EnumerateFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }

    public class Resources : Java.Lang.Object
    {
        internal readonly Hosting.AppFiles Files;

        internal Resources(Hosting.AppFiles files, Configuration config, Android.Util.DisplayMetrics metrics)
        {
            Files = files;
            Configuration = config;
            DisplayMetrics = metrics;
        }

        public Configuration Configuration { get; }
        public Android.Util.DisplayMetrics DisplayMetrics { get; }

        public string GetString(int id)
        {
            var name = Hosting.ResourceIndex.NameOf("string", id)
                ?? throw new NotFoundException($"String resource ID #0x{id:x}");
            return GetStringByName(name) ?? throw new NotFoundException($"String resource ID #0x{id:x} ({name})");
        }

        public string GetString(int id, params object[] formatArgs) => Hosting.AppFiles.FormatJava(GetString(id), formatArgs);

        internal string GetStringByName(string name) => Files.GetString(Configuration.Locale?.Language, name);

        /// <summary>
        /// defPackage is ignored and the name is looked up under defType alone, so a full
        /// "package:type/entry" name, which Android accepts with null type and package, is not
        /// parsed here. A missing entry gives 0, as on Android.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => Hosting.ResourceIndex.IdOf(defType, name) ?? 0;

        public string GetResourceEntryName(int resid) =>
            Hosting.ResourceIndex.AnyNameOf(resid) ?? throw new NotFoundException($"Unable to find resource ID #0x{resid:x}");

        public class NotFoundException : Android.Util.AndroidRuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string name) : base(name) { }
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly int[] attrs;
        internal TypedArray(int[] attrs) { this.attrs = attrs; }

        /// <summary>
        /// Only the selectableItemBackground attribute gives a drawable, a named placeholder. Every
        /// other attribute gives null, whereas Android resolves the attribute through the context's
        /// theme.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int index) =>
            attrs[index] == Android.Resource.Attribute.SelectableItemBackground
                ? new Android.Graphics.Drawables.NamedDrawable("selectableItemBackground")
                : null;

        public void Recycle() { }
    }
}
