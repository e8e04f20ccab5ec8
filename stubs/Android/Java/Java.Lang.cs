// Stand-in for the Java runtime classes bound by Xamarin.Android (java.lang, java.util, java.io).
// Runtime.Exit ends the app as Android ends its process: the host drops the app and starts its pending intent.
using System;
using System.Globalization;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// This is always IntPtr.Zero here, whereas in Xamarin.Android a live bound object carries
        /// the non-zero JNI handle of its Java peer.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This does nothing in this stub; Xamarin.Android's version releases the reference to the
        /// object's Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(long value) => new Boxed(value);
        public static implicit operator Object(bool value) => new Boxed(value);
        public static implicit operator Object(double value) => new Boxed(value);
        public static implicit operator Object(string value) => value == null ? null : new Boxed(value);
        public static explicit operator int(Object value) => Convert.ToInt32(Boxed.Unbox(value), CultureInfo.InvariantCulture);
        public static explicit operator long(Object value) => Convert.ToInt64(Boxed.Unbox(value), CultureInfo.InvariantCulture);
        public static explicit operator bool(Object value) => Convert.ToBoolean(Boxed.Unbox(value), CultureInfo.InvariantCulture);
        public static explicit operator double(Object value) => Convert.ToDouble(Boxed.Unbox(value), CultureInfo.InvariantCulture);
        public static explicit operator string(Object value) => value?.ToString();
    }

    // java.lang.Integer, Boolean, String … as Xamarin creates them for the implicit conversions.
    internal sealed class Boxed : Object
    {
        public readonly object Value;
        public Boxed(object value) { Value = value; }
        public static object Unbox(Object o) => o is Boxed b ? b.Value : throw new InvalidCastException($"{o?.GetType().Name ?? "null"} is no boxed value");
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Boxed b && Equals(Value, b.Value);
        public override int GetHashCode() => Value.GetHashCode();
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, Throwable cause) : base(message, cause) { }
        public Throwable(Throwable cause) : base(cause == null ? null : cause.GetType().FullName + ": " + cause.Message, cause) { }
        public Throwable Cause => InnerException as Throwable;
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(Throwable cause) : base(cause) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(Throwable cause) : base(cause) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public interface ICharSequence
    {
        int Length();
        char CharAt(int index);
    }

    public class String : Object, ICharSequence
    {
        readonly string value;
        public String(string s) { value = s ?? ""; }
        public int Length() => value.Length;
        public char CharAt(int index) => value[index];
        public override string ToString() => value;
    }

    public sealed class Class : Object
    {
        public Type Type { get; }
        Class(Type type) { Type = type; }
        public static Class FromType(Type type) => new Class(type);
        /// <summary>
        /// This is the .NET full type name, not the Java class name that Class.getName gives in
        /// Xamarin.Android.
        /// </summary>
        public string Name => Type.FullName;
    }

    public interface IIterable
    {
        Java.Util.IIterator Iterator();
    }

    public sealed class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();
        Runtime() { }
        public static Runtime GetRuntime() => runtime;
        public int AvailableProcessors() => Environment.ProcessorCount;

        // Ends the app's "process": never the host's own process.
        public void Exit(int status) => Android.App.AndroidHost.Current?.RequestExit(status);
    }
}

namespace Java.Util
{
    public interface IIterator
    {
        bool HasNext { get; }
        Java.Lang.Object Next();
        void Remove();
    }

    public class Locale : Java.Lang.Object
    {
        /// <summary>
        /// It is built from the current culture's two-letter language only, so this default has no
        /// country, where Android's default locale normally carries the device's region too.
        /// </summary>
        static Locale defaultLocale = new Locale(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
        }

        public string Language { get; }
        public string Country { get; }

        public static Locale Default
        {
            get => defaultLocale;
            set => defaultLocale = value ?? throw new ArgumentNullException(nameof(value));
        }

        public static void SetDefault(Locale locale) => Default = locale;

        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
        public override bool Equals(object obj) => obj is Locale l && l.Language == Language && l.Country == Country;
        public override int GetHashCode() => ToString().GetHashCode();
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}
