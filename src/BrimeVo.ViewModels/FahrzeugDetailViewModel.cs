/*
 * Turns one vehicle view model into grouped, translated caption and value rows for a detail
 * screen. Both constructors end in Initialize, which reads the vehicle and the language manager
 * and replaces Details with a list of groups: basic data, type/fuel/emission class, badges and
 * registrations, and creation and change dates. A group whose optional entries are all absent is
 * left out, but the basic and date groups are added whenever a vehicle is set. FahrzeugDetail is
 * the row type, and the constructor overload used fixes whether a row carries no image, one image
 * or two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    /// <summary>
    /// Holds the vehicle being shown plus the translated rows and button texts for it; Details is
    /// rebuilt from scratch on every Initialize call.
    /// </summary>
    public class FahrzeugDetailViewModel
    {
        public FahrzeugViewModel Fahrzeug { get; set; }

        /// <summary>
        /// Outer list is the ordered set of groups, inner lists the rows of one group; it is empty
        /// when Fahrzeug is null.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<FahrzeugDetail>> Details { get; private set; }

        /// <summary>
        /// These texts are looked up on every read, so they follow whatever language is current at
        /// that moment.
        /// </summary>
        public string ButtonActiveFahrzeugIsSet => this.languageManager.GetTranslatedString("statusapp.aktivesfahrzeug");

        public string ButtonActiveFahrzeugIsUnset => this.languageManager.GetTranslatedString("statusapp.aktivesfahrzeug.setzen");

        public string ActiveFahrzeugDescription => this.languageManager.GetTranslatedString("statusapp.aktivesfahrzeug.hinweis");

        public string EditText => this.languageManager.GetTranslatedString("statusapp.bearbeiten");

        /// <summary>
        /// Field initializers run before the constructor bodies, so the manager is already resolved
        /// when Initialize runs from either constructor.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public FahrzeugDetailViewModel(FahrzeugViewModel fahrzeugViewModel)
        {
            this.Fahrzeug = fahrzeugViewModel ?? throw new ArgumentNullException(nameof(fahrzeugViewModel));
            this.Initialize();
        }

        public FahrzeugDetailViewModel(int fahrzeugId)
        {
            // The repository is disposed right after the lookup; Initialize only reads the wrapped
            // view model, not the repository.
            using (var repF = new FahrzeugRepository())
            {
                var fahrzeugModel = repF.GetById(fahrzeugId);
                this.Fahrzeug = new FahrzeugViewModel(fahrzeugModel);
            }

            this.Initialize();
        }

        private void Initialize()
        {
            // A new list is built on each call and assigned to Details at the end, so a caller
            // holding the previous list keeps its old contents.
            var details = new List<IReadOnlyList<FahrzeugDetail>>();
            if (this.Fahrzeug == null)
            {
                this.Details = details;
                return;
            }

            var baseDetails = new List<FahrzeugDetail>();
            // The name row is added without a check, so the basic group is never empty.
            baseDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.fahrzeugname"), this.Fahrzeug.Name));
            if (!string.IsNullOrEmpty(this.Fahrzeug.Kennzeichen))
            {
                baseDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.kennzeichen"), this.Fahrzeug.Kennzeichen));
            }

            if (this.Fahrzeug.Erstzulassung != null)
            {
                // Formatted with the "d" specifier in the current language's culture, so the text
                // changes when the language changes and RefreshDetails runs.
                baseDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.zulassung"), this.Fahrzeug.Erstzulassung.Value.ToString("d", this.languageManager.CurrentLanguage.Culture)));
            }

            if (this.Fahrzeug.Gewicht != null)
            {
                // Value and translated unit are joined with one space; CO2 and Standgeräusch below
                // follow the same pattern.
                var gewichtValue = string.Format("{0} {1}", this.Fahrzeug.Gewicht.Value.ToString("d", this.languageManager.CurrentLanguage.Culture), this.languageManager.GetTranslatedString("statusapp.gewicht.einheit"));
                baseDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.gewicht"), gewichtValue));
            }

            if (this.Fahrzeug.CO2 != null)
            {
                var co2Value = string.Format("{0} {1}", this.Fahrzeug.CO2.Value.ToString("d", this.languageManager.CurrentLanguage.Culture), this.languageManager.GetTranslatedString("statusapp.co2.einheit"));
                // This caption goes through FormattedString.Parse, unlike the plain translated
                // captions of the other rows.
                baseDetails.Add(new FahrzeugDetail(FormattedString.Parse(this.languageManager.GetTranslatedString("statusapp.co2.kurz")), co2Value));
            }

            if (this.Fahrzeug.Standgeräusch != null)
            {
                var standgeräuschValue = string.Format("{0} {1}", this.Fahrzeug.Standgeräusch.Value.ToString("d", this.languageManager.CurrentLanguage.Culture), this.languageManager.GetTranslatedString("statusapp.standgeraeusch.einheit"));
                baseDetails.Add(new FahrzeugDetail(FormattedString.Parse(this.languageManager.GetTranslatedString("statusapp.standgeraeusch")), standgeräuschValue));
            }

            if (this.Fahrzeug.Zulassungsland != null)
            {
                baseDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.zulassungsland"), this.Fahrzeug.Zulassungsland.Titel));
            }

            details.Add(baseDetails);

            var cdetails = new List<FahrzeugDetail>();
            if (this.Fahrzeug.Fahrzeugart != null)
            {
                cdetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.fahrzeugart"), this.Fahrzeug.Fahrzeugart.Titel, this.Fahrzeug.Fahrzeugart.Bild));
            }

            // Both fuels present gives one two-image row; only the first gives a one-image row; a
            // second fuel without a first adds no row at all.
            if (this.Fahrzeug.Kraftstoff != null && this.Fahrzeug.Kraftstoff2 != null)
            {
                cdetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.kraftstoffart"), this.Fahrzeug.Kraftstoff.Titel, this.Fahrzeug.Kraftstoff.Bild, this.Fahrzeug.Kraftstoff2.Titel, this.Fahrzeug.Kraftstoff2.Bild));
            }
            else if (this.Fahrzeug.Kraftstoff != null)
            {
                cdetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.kraftstoffart"), this.Fahrzeug.Kraftstoff.Titel, this.Fahrzeug.Kraftstoff.Bild));
            }

            if (this.Fahrzeug.Euronorm != null)
            {
                cdetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.euronorm"), this.GetEuronormValue()));
            }

            // The type/fuel/emission group is added only when at least one of its rows exists.
            if (cdetails.Any())
            {
                details.Add(cdetails);
            }

            var technischeDetails = new List<FahrzeugDetail>();
            // Badges marked IsDefault are excluded; each remaining one is shown as group title,
            // group country title and badge title, joined by ", ".
            var euritaxPlaketten = this.Fahrzeug.Plaketten.Where(p => !p.IsDefault).ToList();
            if (euritaxPlaketten.Any())
            {
                technischeDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.plaketten"), string.Join(", ", euritaxPlaketten.Select(p => $"{p.Plakettengruppe.Titel} {p.Plakettengruppe.Land.Titel} {p.Titel}"))));
            }

            if (this.Fahrzeug.Registrierungen.Any())
            {
                // Only the Titel of each pair's first item is shown.
                technischeDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.registrierungen"), string.Join(", ", this.Fahrzeug.Registrierungen.Select(r => r.Item1.Titel))));
            }

            if (this.Fahrzeug.Sondereigenschaften.Any())
            {
                technischeDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.sondereigenschaften"), string.Join(", ", this.Fahrzeug.Sondereigenschaften.Select(s => s.Titel))));
            }

            if (this.Fahrzeug.Ausnahmen.Any())
            {
                technischeDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.ausnahmegenehmigungen"), string.Join(", ", this.Fahrzeug.Ausnahmen.Select(a => a.Titel))));
            }

            if (technischeDetails.Any())
            {
                details.Add(technischeDetails);
            }

            var metaDetails = new List<FahrzeugDetail>();
            // The date group is always added, so a vehicle always ends with creation and change
            // dates.
            metaDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.erstelldatum"), this.Fahrzeug.AddedDate.ToString("d", this.languageManager.CurrentLanguage.Culture)));
            metaDetails.Add(new FahrzeugDetail(this.languageManager.GetTranslatedString("statusapp.aenderungsdatum"), this.Fahrzeug.LastModifiedDate.ToString("d", this.languageManager.CurrentLanguage.Culture)));
            details.Add(metaDetails);

            this.Details = details;
        }

        /// <summary>
        /// Appends the short retrofit texts to the emission class title, e.g. title "Euro 6" with
        /// only the PM flag set gives "Euro 6 + " followed by the PM short text; with neither flag
        /// the title stands alone.
        /// </summary>
        private FormattedString GetEuronormValue()
        {
            // Initialize calls this only when Euronorm is set, so the null return is not reached
            // from there.
            if (this.Fahrzeug.Euronorm == null)
            {
                return null;
            }

            var euronorm = this.Fahrzeug.Euronorm.Titel;
            var pm = this.Fahrzeug.NachrüstungPM ? " + " + this.languageManager.GetTranslatedString("statusapp.nachruestung.pm.kurz") : string.Empty;
            var nox = this.Fahrzeug.NachrüstungNOx ? " + " + this.languageManager.GetTranslatedString("statusapp.nachruestung.nox.kurz") : string.Empty;
            return FormattedString.Parse($"{euronorm}{pm}{nox}");
        }

        /// <summary>
        /// Re-runs Initialize to pick up changes in Fahrzeug or in the current language.
        /// </summary>
        public void RefreshDetails()
        {
            this.Initialize();
        }
    }

    /// <summary>
    /// One displayed row; the constructor overload sets Type to Standard, Image or TwoImages, and
    /// image or second-value properties a constructor does not take stay null.
    /// </summary>
    public class FahrzeugDetail
    {
        public FormattedString Caption { get; }

        public FormattedString Value { get; }

        public string Image { get; }

        public FormattedString Value2 { get; }

        public string Image2 { get; }

        public FahrzeugDetailType Type { get; }

        public FahrzeugDetail(FormattedString caption, FormattedString value)
        {
            this.Caption = caption;
            this.Value = value;
            this.Type = FahrzeugDetailType.Standard;
        }

        public FahrzeugDetail(FormattedString caption, FormattedString value, string image)
        {
            this.Caption = caption;
            this.Value = value;
            this.Image = image;
            this.Type = FahrzeugDetailType.Image;
        }

        public FahrzeugDetail(FormattedString caption, FormattedString value, string image, FormattedString value2, string image2)
        {
            this.Caption = caption;
            this.Value = value;
            this.Image = image;
            this.Value2 = value2;
            this.Image2 = image2;
            this.Type = FahrzeugDetailType.TwoImages;
        }
    }
}
