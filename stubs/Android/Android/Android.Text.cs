// Stand-in for Android.Text (spannable text that keeps its spans), Android.Text.Style (the span kinds),
// Android.Text.Util (Linkify's match options) and Android.Text.Method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public class SpannableStringBuilder : Java.Lang.Object, ISpannable
    {
        readonly StringBuilder text = new StringBuilder();
        readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableStringBuilder() { }
        public SpannableStringBuilder(string text) { this.text.Append(text); }

        public SpannableStringBuilder Append(string text) { this.text.Append(text); return this; }
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Android throws java.lang.IndexOutOfBoundsException for a bad range, but this stub
            // throws the .NET IndexOutOfRangeException, so a catch of the Java type does not see
            // it.
            if (start < 0 || end > text.Length || start > end)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            RemoveSpan(what);
            if (what != null) spans.Add((what, start, end, flags));
        }

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => ReferenceEquals(s.What, what));

        public Java.Lang.Object[] GetSpans(int start, int end, Class type) =>
            spans.Where(s => s.Start <= end && s.End >= start && (type == null || type.Type.IsInstanceOfType(s.What)))
                 .Select(s => s.What).ToArray();

        public int GetSpanStart(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.Start).DefaultIfEmpty(-1).First();
        public int GetSpanEnd(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.End).DefaultIfEmpty(-1).First();

        public override string ToString() => text.ToString();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object { }

    public abstract class MetricAffectingSpan : CharacterStyle { }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        /// <summary>
        /// Clicking a URLSpan does nothing in this stub, whereas Android's URLSpan starts an
        /// ACTION_VIEW intent for its URL.
        /// </summary>
        public override void OnClick(Android.Views.View widget) { }
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }

    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        public int Size { get; }
    }

    public class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }
        public float SizeChange { get; }
    }

    public class SubscriptSpan : MetricAffectingSpan { }

    public class SuperscriptSpan : MetricAffectingSpan { }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public int ForegroundColor { get; }
    }

    public interface ILineHeightSpan
    {
        void ChooseHeight(ICharSequence text, int start, int end, int spanstartv, int lineHeight, Paint.FontMetricsInt fm);
    }
}

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        MapAddresses = 8,
        All = WebUrls | EmailAddresses | PhoneNumbers | MapAddresses
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    /// <summary>
    /// This stub has no behaviour; Android's LinkMovementMethod handles taps on ClickableSpans and
    /// calls their OnClick.
    /// </summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static readonly LinkMovementMethod instance = new LinkMovementMethod();
        LinkMovementMethod() { }
        public static IMovementMethod Instance => instance;
    }
}
