/*
 * Turns a FormattedString (text plus named tag ranges with parameters) into an Android spannable.
 * ToSpannableString sets the styles that GetSpans returns for each tag over that tag's range. The
 * color and link helpers may return null, and the caller drops those. A ParagraphSpacingStyle then
 * adds height after lines that end in a newline, and links are added last.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrimeVo.Droid.Shared.Helpers;
using Java.Lang;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using System.Linq;
using System;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Helpers.StringManipulation;

namespace BrimeVo.Droid.Shared.Extensions
{
	public static class FormattedStringExtensions
	{
		public static ISpannable ToSpannableString(this FormattedString formattedString)
		{
			if (formattedString == null)
				return null;

			var stringBuilder = new SpannableStringBuilder();
			var normalizedText = formattedString.Text.Replace("\u2028", Environment.NewLine);

			stringBuilder.Append(normalizedText);

			foreach (var tag in formattedString.Tags)
			{
				// GetSpans yields null for a color or link tag with no usable parameter, and such
				// entries are skipped.
				foreach (var span in GetSpans(tag).Where(span => span != null))
					stringBuilder.SetSpan(span, tag.StartIndex, tag.StartIndex + tag.Length, SpanTypes.ExclusiveExclusive);
			}

			stringBuilder.SetSpan(new ParagraphSpacingStyle(formattedString.Text), 0, formattedString.Text.Length, SpanTypes.ExclusiveExclusive);

			BetterLinkify.AddLinks(stringBuilder, MatchOptions.All);
			
			return stringBuilder;
		}

		/// <summary>
		/// Yields zero, one or two styles per tag. Tag names match case-sensitively, and unknown
		/// names leave the range unstyled.
		/// </summary>
		static IEnumerable<CharacterStyle> GetSpans(Tag tag)
		{
			switch (tag.Name)
			{
				case "b":
				case "strong":
					yield return new StyleSpan(TypefaceStyle.Bold);
					break;

				case "i":
					yield return new StyleSpan(TypefaceStyle.Italic);
					break;

				case "a":
					yield return GetLinkSpan(tag);
					break;

				case "sub":
					yield return new SubscriptSpan();
					yield return new RelativeSizeSpan(0.67f);
					break;

				case "sup":
					yield return new SuperscriptSpan();
					yield return new RelativeSizeSpan(0.67f);
					break;

				case "h2":
					// Converts the title size from sp to pixels and truncates it; for example, 20
					// sp at a scaled density of 2 gives 40 px.
					var fontSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, (float)BrimeVo.Globals.GlobalFonts.Title.Size, CrossCurrentActivity.Current.AppContext.Resources.DisplayMetrics);
					yield return new StyleSpan(TypefaceStyle.Bold);
					yield return new AbsoluteSizeSpan(fontSize);
					break;

				case "color":
					yield return GetColorSpan(tag);
					break;
			}
		}

		/// <summary>
		/// Returns the first name or value parameter that yields a color, or null. Empty values,
		/// unknown names and unparseable hex fall through, so name=purple followed by value=#FF0000
		/// colors by the hex value.
		/// </summary>
		static CharacterStyle GetColorSpan(Tag tag)
		{
			foreach (var param in tag.Parameters.Where(p => p.Key == "name" || p.Key == "value"))
			{
				if (!string.IsNullOrEmpty(param.Value))
				{
					if (param.Key == "name")
					{
						// Lowercasing lets "Green" or "GREEN" match.
						switch (param.Value.ToLower())
						{
							case "green":
								return new ForegroundColorSpan(BrimeVo.Globals.GlobalColors.EinfahrstatusErlaubt.ToAndroidColor());

							case "red":
								return new ForegroundColorSpan(BrimeVo.Globals.GlobalColors.EinfahrstatusVerboten.ToAndroidColor());

							case "orange":
								return new ForegroundColorSpan(BrimeVo.Globals.GlobalColors.EinfahrstatusWarnung.ToAndroidColor());

							case "blue":
								return new ForegroundColorSpan(BrimeVo.Globals.GlobalColors.EinfahrstatusInPlanung.ToAndroidColor());

							case "grey":
								return new ForegroundColorSpan(BrimeVo.Globals.GlobalColors.EinfahrstatusDisabled.ToAndroidColor());


							default:
								continue;
						}
					}
					else if (param.Key == "value")
					{
						var parsedColor = param.Value.TryParseHexString();
						if (parsedColor != null)
							return new ForegroundColorSpan(parsedColor.Value.ToAndroidColor());
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Uses the first href that URLUtil.IsValidUrl accepts; otherwise the tag gets no link.
		/// </summary>
		static URLSpan GetLinkSpan(Tag tag)
		{
			foreach (var param in tag.Parameters.Where(p => p.Key == "href"))
			{
				if (Android.Webkit.URLUtil.IsValidUrl(param.Value))
					return new URLSpan(param.Value);
			}

			return null;
		}

		class ParagraphSpacingStyle : Java.Lang.Object, ILineHeightSpan
		{
			int paragraphMargin;
			HashSet<int> lineBreakIndexes = new HashSet<int>();

			public ParagraphSpacingStyle(string originalText, int paragraphMargin = 16)
			{
				this.paragraphMargin = paragraphMargin;
				for (int i = 0; i < originalText.Length; i++)
				{
					if (originalText[i] == '\n')
						lineBreakIndexes.Add(i);
				}
			}

			/// <summary>
			/// The end argument is exclusive, so end - 1 is the line's last character. If it is a
			/// recorded newline, the line grows by the margin, 16 pixels by default.
			/// </summary>
			public void ChooseHeight(Java.Lang.ICharSequence text, int start, int end, int spanstartv, int v, Paint.FontMetricsInt fm)
			{
				if (lineBreakIndexes.Contains((end - 1)))
				{
					fm.Descent += paragraphMargin;
					fm.Bottom += paragraphMargin;
				}
			}
		}
	}
}
