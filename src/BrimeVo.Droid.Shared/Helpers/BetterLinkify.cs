/*
 * Finds web and e-mail addresses in spannable text by regex and adds URL spans for them. Ranges
 * that already carry a URLSpan are skipped, and the method reports whether it added any span.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android.Text;
using Android.Text.Style;
using Android.Text.Util;

namespace BrimeVo.Droid.Shared.Helpers
{
    /// <summary>
    /// Wie Linkify.AddLinks, lässt aber die schon gesetzten Links (aus a-Tags) stehen.
    /// </summary>
    public static class BetterLinkify
    {
        static readonly Regex WebUrl = new Regex(@"\b(?:https?://|www\.)[^\s<>""]+[^\s<>"".,;:!?)]");
        static readonly Regex EmailAddress = new Regex(@"\b[\w.+-]+@[\w-]+(?:\.[\w-]+)+\b");

        public static bool AddLinks(ISpannable text, MatchOptions mask)
        {
            var content = text.ToString();
            var added = false;

            // Each tuple holds the pattern, the mask bit that enables it, and the prefix put
            // before the matched text.
            foreach (var (regex, option, schema) in new[] { (WebUrl, MatchOptions.WebUrls, ""), (EmailAddress, MatchOptions.EmailAddresses, "mailto:") })
            {
                if ((mask & option) == 0)
                    continue;

                foreach (Match match in regex.Matches(content))
                {
                    // A URLSpan already in the matched range, such as one from an a tag, leaves
                    // the match untouched.
                    if (text.GetSpans(match.Index, match.Index + match.Length, Java.Lang.Class.FromType(typeof(URLSpan))).Any())
                        continue;

                    var url = match.Value.StartsWith("www.") ? "http://" + match.Value : schema + match.Value;
                    text.SetSpan(new URLSpan(url), match.Index, match.Index + match.Length, SpanTypes.ExclusiveExclusive);
                    added = true;
                }
            }

            return added;
        }
    }
}
