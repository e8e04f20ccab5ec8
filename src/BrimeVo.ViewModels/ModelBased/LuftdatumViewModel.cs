/*
 * Wraps a Luftdatum model for display. It passes its text fields through and joins value and unit.
 * It maps the numeric status, cast to Luftqualität, to a translated label and a fill/foreground
 * colour pair that reuses the Einfahrstatus colours. A status outside the three handled levels
 * yields an empty label and default colours.
 */
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Globals;
using BrimeVo.Helpers;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Models;
using System;
using System.Drawing;

namespace BrimeVo.ViewModels.ModelBased
{
	public class LuftdatumViewModel
	{
		private readonly Luftdatum luftdatum;

		public string Titel => luftdatum.Titel;
		public FormattedString Kurztitel => FormattedString.Parse(luftdatum.Kurztitel);
		/// <summary>
		/// Value and unit are joined with a single space, so value 12 and unit ppm give "12 ppm".
		/// </summary>
		public string Wert => luftdatum.Wert + " " + luftdatum.Einheit;
		public DateTime Timestamp => luftdatum.Timestamp;
		public string Copyright => luftdatum.Copyright;
		/// <summary>
		/// The raw status is cast without a range check, so values outside the enum's cases reach
		/// the default branches below.
		/// </summary>
		public Luftqualität Status => (Luftqualität)luftdatum.Status;

		public string StatusText
		{
			get
			{
				switch (Status)
				{
					case Luftqualität.Normal:
						// The LanguageManager is fetched from the service locator on every read
						// rather than cached in a field.
						return CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.luftdaten.status.gut");

					case Luftqualität.LeichtErhöht:
						return CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.luftdaten.status.maessig");

					case Luftqualität.Erhöht:
						return CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.luftdaten.status.schlecht");

					default:
						return string.Empty;
				}
			}
		}

		[Obsolete("Stattdessen TextColor oder FillColor verwenden.")]
		public Color Color => FillColor.LightColor;

		/// <summary>
		/// TextColor and the obsolete Color both return the light variant of the fill colour.
		/// </summary>
		public Color TextColor => FillColor.LightColor;

		public DynamicColor FillColor
		{
			get
			{
				switch (Status)
				{
					case Luftqualität.Normal:
						return GlobalColors.EinfahrstatusErlaubt;

					case Luftqualität.LeichtErhöht:
						return GlobalColors.EinfahrstatusWarnung;

					case Luftqualität.Erhöht:
						return GlobalColors.EinfahrstatusVerboten;

					default:
						return default(DynamicColor);
				}
			}
		}

		[Obsolete("Stattdessen OnFillColor verwenden.")]
		public Color ContrastColor => OnFillColor;

		/// <summary>
		/// Gives the foreground colour to draw on FillColor; each status level maps to the matching
		/// Foreground entry.
		/// </summary>
		public Color OnFillColor
		{
			get
			{
				switch (Status)
				{
					case Luftqualität.Normal:
						return GlobalColors.EinfahrstatusErlaubtForeground;

					case Luftqualität.LeichtErhöht:
						return GlobalColors.EinfahrstatusWarnungForeground;

					case Luftqualität.Erhöht:
						return GlobalColors.EinfahrstatusVerbotenForeground;

					default:
						return default(Color);
				}
			}
		}

		public LuftdatumViewModel(Luftdatum luftdatum)
		{
			this.luftdatum = luftdatum;
		}
	}
}
