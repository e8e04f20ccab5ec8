// Stand-in for small Android framework pieces: Android.Runtime, Android.Util (Log, Base64, metrics), Android.OS.Bundle,
// Android.Manifest, the framework's Android.Resource ids, Android.Webkit.URLUtil, Android.Locations (no location fix)
// and Android.Database.DataSetObserver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        // Xamarin rewrites library resource ids at start; here the ids are the constants as they are.
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }

    // The framework's own resources (android.R).
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int SelectableItemBackground = 16843534;
        }

        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Util
{
    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException() { }
        public AndroidRuntimeException(string message) : base(message) { }
    }

    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }

    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    public static class Log
    {
        /// <summary>
        /// Each level writes one line "level/tag: msg" to standard error and returns 0, whereas
        /// Android's Log methods return the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine($"{level}/{tag}: {msg}");
            return 0;
        }

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }

    [Flags]
    public enum Base64Flags
    {
        Default = 0,
        NoPadding = 1,
        NoWrap = 2,
        Crlf = 4,
        UrlSafe = 8,
        NoClose = 16
    }

    public static class Base64
    {
        /// <summary>
        /// The flags are ignored. Whitespace is dropped, '-' and '_' are always read as '+' and
        /// '/', and '=' is added up to a multiple of four, so one call takes standard and URL-safe
        /// text with or without padding; Android instead picks the alphabet by the UrlSafe flag.
        /// For example "YQ" is padded to "YQ==" and gives one byte.
        /// </summary>
        public static byte[] Decode(string str, Base64Flags flags)
        {
            var s = new StringBuilder();
            foreach (char c in str ?? throw new ArgumentNullException(nameof(str)))
            {
                if (char.IsWhiteSpace(c)) continue;
                s.Append(c == '-' ? '+' : c == '_' ? '/' : c);
            }
            while (s.Length % 4 != 0) s.Append('=');
            try { return Convert.FromBase64String(s.ToString()); }
            catch (FormatException) { throw new Java.Lang.IllegalArgumentException("bad base-64"); }
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int DensityDpi { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            // Pt, In and Mm scale by DensityDpi, whereas Android scales physical units by the
            // display's xdpi; an unknown unit returns the value unchanged, where Android returns
            // 0. Example: 10 Pt at DensityDpi 144 gives 10 * 144 / 72 = 20.
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.DensityDpi / 72f;
                case ComplexUnitType.In: return value * metrics.DensityDpi;
                case ComplexUnitType.Mm: return value * metrics.DensityDpi / 25.4f;
                default: return value;
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) foreach (var kv in b.values) values[kv.Key] = kv.Value; }

        public ICollection<string> KeySet() => values.Keys.ToList();
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void Remove(string key) => values.Remove(key);
        public bool IsEmpty => values.Count == 0;
        public int Size() => values.Count;
        public void PutAll(Bundle bundle) { foreach (var kv in bundle.values) values[kv.Key] = kv.Value; }

        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;

        T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get<string>(key, null) ?? defaultValue;

        internal object GetRaw(string key) => values.TryGetValue(key, out var v) ? v : null;
        public override string ToString() => "Bundle[{" + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }
}

namespace Android.Webkit
{
    public static class URLUtil
    {
        // As android.webkit.URLUtil.isValidUrl: a URL of one of the schemes a WebView can load.
        public static bool IsValidUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            string[] prefixes = { "file:///android_asset/", "file:///android_res/", "file://", "about:", "http://", "https://", "javascript:", "content:" };
            return prefixes.Any(p => url.StartsWith(p, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
    }

    // The device has no location fix: no provider is enabled and there is no last known location.
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        internal LocationManager() { }

        public IList<string> GetProviders(bool enabledOnly) =>
            enabledOnly ? new List<string>() : new List<string> { GpsProvider, NetworkProvider, PassiveProvider };

        public Location GetLastKnownLocation(string provider) => null;
    }
}
