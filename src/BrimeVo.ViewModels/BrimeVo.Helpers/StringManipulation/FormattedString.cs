/*
 * Turns HTML-like markup into decoded plain text plus tagged ranges over that text. Parse walks
 * the tag matches in order, appends the decoded text between them, and keeps a stack-like list of
 * open tags. A closing tag ends the latest open tag of its name, br becomes a newline, and Tag
 * indices count characters of the decoded text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace BrimeVo.Helpers.StringManipulation
{
    /// <summary>
    /// Ein Text mit Auszeichnungen (b, strong, i, a href, sub, sup, h2, color name/value):
    /// Text ist der Text ohne Tags, Tags nennen die ausgezeichneten Bereiche darin.
    /// </summary>
    public class FormattedString
    {
        static readonly Regex TagRegex = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)((?:\s+[a-zA-Z-]+\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+))*)\s*(/?)>");
        static readonly Regex AttributeRegex = new Regex(@"([a-zA-Z-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");

        public string Text { get; }

        public IEnumerable<Tag> Tags { get; }

        FormattedString(string text, List<Tag> tags)
        {
            Text = text;
            Tags = tags;
        }

        public static FormattedString Parse(string markup)
        {
            var text = new StringBuilder();
            var tags = new List<Tag>();
            var open = new List<(string Name, int Start, Dictionary<string, string> Parameters)>();

            int position = 0;
            foreach (Match match in TagRegex.Matches(markup ?? string.Empty))
            {
                // Decoding before appending makes an entity such as &amp; count as one character
                // in later indices.
                text.Append(WebUtility.HtmlDecode(markup.Substring(position, match.Index - position)));
                position = match.Index + match.Length;

                var name = match.Groups[2].Value.ToLowerInvariant();
                if (name == "br")
                {
                    text.Append('\n');
                }
                else if (match.Groups[1].Value == "/")
                {
                    // Searching from the end closes nested tags of the same name innermost first;
                    // an unmatched closing tag is skipped.
                    var index = open.FindLastIndex(t => t.Name == name);
                    if (index < 0)
                        continue;
                    var tag = open[index];
                    open.RemoveAt(index);
                    tags.Add(new Tag(tag.Name, tag.Start, text.Length - tag.Start, tag.Parameters));
                }
                else if (match.Groups[4].Value != "/")
                {
                    // Only opening tags without a trailing slash reach this point, so self-closing
                    // tags other than br vanish. Attribute names are lower-cased, and a repeated
                    // name keeps its last value.
                    var parameters = new Dictionary<string, string>();
                    foreach (Match attribute in AttributeRegex.Matches(match.Groups[3].Value))
                        parameters[attribute.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(attribute.Groups[2].Success ? attribute.Groups[2].Value : attribute.Groups[3].Success ? attribute.Groups[3].Value : attribute.Groups[4].Value);
                    open.Add((name, text.Length, parameters));
                }
            }
            text.Append(WebUtility.HtmlDecode((markup ?? string.Empty).Substring(position)));

            foreach (var tag in open)
                tags.Add(new Tag(tag.Name, tag.Start, text.Length - tag.Start, tag.Parameters));
            // Tags were added in closing order, and unclosed ones were added last, running to the
            // end of the text; sorting restores start order. For example, "<b>a<i>b</b>c" gives
            // b(0,2) then i(1,2). List.Sort is unstable, so tags with equal starts have no fixed
            // order.
            tags.Sort((a, b) => a.StartIndex.CompareTo(b.StartIndex));

            return new FormattedString(text.ToString(), tags);
        }

        public static implicit operator FormattedString(string markup) => Parse(markup);

        public override string ToString() => Text;
    }
}
