/*
 * Backs an edit screen for one vehicle by exposing its FahrzeugViewModel together with translated
 * captions, placeholders and unit suffixes, short count texts for attached items, and one flag per
 * property the caller reported as missing. Constructors either take a ready FahrzeugViewModel or
 * load the vehicle by id through FahrzeugRepository, falling back to an empty FahrzeugViewModel
 * when the id is not found. Whether the delete option is hidden depends on the constructor used
 * and on whether the vehicle has an Id.
 */
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Helpers.StringManipulation;
using System.Linq;
using BrimeVo.ViewModels.Einfahrstatus;

namespace BrimeVo.ViewModels
{
    public class FahrzeugEditViewModel
    {
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        /// <summary>
        /// Set of Fahrzeugeigenschaft flags tested with HasFlag by each ...Fehlt property; the
        /// constructors that take no such argument leave it at its default of 0.
        /// </summary>
        private readonly Fahrzeugeigenschaft fehlendeEigenschaften;
        private readonly bool forceHideDeleteOption;

        public FahrzeugViewModel Fahrzeug { get; }
        /// <summary>
        /// Delete is hidden when a constructor forced it or when the vehicle has no Id.
        /// </summary>
        public bool ShouldHideDeleteOption => forceHideDeleteOption || !Fahrzeug.Id.HasValue;

        #region Texte und Platzhalter

        public string FahrzeugNameCaption => languageManager.GetTranslatedString("statusapp.fahrzeugname");
        public string FahrzeugNamePlaceholder => languageManager.GetTranslatedString("statusapp.fahrzeugname.platzhalter");
        public string KennzeichenCaption => languageManager.GetTranslatedString("statusapp.kennzeichen");
        public string KennzeichenPlaceholder => languageManager.GetTranslatedString("statusapp.angabefehlt");
        public string ErstzulassungCaption => languageManager.GetTranslatedString("statusapp.zulassung");
        public string ErstzulassungPlaceholder => languageManager.GetTranslatedString("statusapp.angabefehlt");
        public string GewichtCaption => languageManager.GetTranslatedString("statusapp.gewicht");
        public string GewichtSuffix => languageManager.GetTranslatedString("statusapp.gewicht.einheit");
        public string GewichtPlaceholder => languageManager.GetTranslatedString("statusapp.angabefehlt");
        /// <summary>
        /// Unlike most captions here, this text goes through FormattedString.Parse instead of being
        /// returned as a plain string.
        /// </summary>
        public FormattedString CO2Caption => FormattedString.Parse(languageManager.GetTranslatedString("statusapp.co2.kurz"));
        public string CO2Suffix => languageManager.GetTranslatedString("statusapp.co2.einheit");
        public string CO2Placeholder => languageManager.GetTranslatedString("statusapp.angabefehlt");
        public string StandgeräuschCaption => languageManager.GetTranslatedString("statusapp.standgeraeusch");
        public string StandgeräuschSuffix => languageManager.GetTranslatedString("statusapp.standgeraeusch.einheit");
        public string StandgeräuschPlaceholder => languageManager.GetTranslatedString("statusapp.angabefehlt");
        public string FahrzeugartCaption => languageManager.GetTranslatedString("statusapp.fahrzeugart");
        public string KraftstoffCaption => languageManager.GetTranslatedString("statusapp.kraftstoffart");
        public string Kraftstoff2Caption => languageManager.GetTranslatedString("statusapp.kraftstoffart2");
        public string EuronormCaption => languageManager.GetTranslatedString("statusapp.euronorm");
        public FormattedString EuronormValue
        {
            get
            {
                // Without a Euronorm nothing is shown at all, even when retrofit flags are set.
                if (Fahrzeug.Euronorm == null)
                    return null;

                var titel = Fahrzeug.Euronorm.Titel;
                var pm = Fahrzeug.NachrüstungPM ? " + " + languageManager.GetTranslatedString("statusapp.nachruestung.pm.kurz") : string.Empty;
                var nox = Fahrzeug.NachrüstungNOx ? " + " + languageManager.GetTranslatedString("statusapp.nachruestung.nox.kurz") : string.Empty;
                // Suffixes are appended PM first, then NOx, each prefixed by " + "; with both
                // flags set the result is the title, " + ", the short PM text, " + ", the short
                // NOx text.
                return FormattedString.Parse($"{titel}{pm}{nox}");
            }
        }
        public string ZulassungslandCaption => languageManager.GetTranslatedString("statusapp.zulassungsland");

        public string PlakettenCaption => languageManager.GetTranslatedString("statusapp.plaketten");
        public string PlakettenValue
        {
            get
            {
                // Plaques marked IsDefault are not counted; for example three plaques, one of them
                // default, give "2", and a count of 0 gives an empty string rather than "0".
                var plakettenCount = Fahrzeug.Plaketten.Count(p => !p.IsDefault);
                return plakettenCount == 0 ? string.Empty : plakettenCount.ToString();
            }
        }
        public string RegistrierungenCaption => languageManager.GetTranslatedString("statusapp.registrierungen");
        /// <summary>
        /// Same empty-for-zero rule as the plaques, but every registration counts.
        /// </summary>
        public string RegistrierungenValue => Fahrzeug.Registrierungen.Count == 0 ? string.Empty : Fahrzeug.Registrierungen.Count.ToString();
        public string SondereigenschaftenCaption => languageManager.GetTranslatedString("statusapp.sondereigenschaften");
        public string SondereigenschaftenValue => Fahrzeug.Sondereigenschaften.Count == 0 ? string.Empty : Fahrzeug.Sondereigenschaften.Count.ToString();
        public string AusnahmenCaption => languageManager.GetTranslatedString("statusapp.ausnahmegenehmigungen");
        public string AusnahmenValue => Fahrzeug.Ausnahmen.Count == 0 ? string.Empty : Fahrzeug.Ausnahmen.Count.ToString();

        public string FahrzeugLöschenText => languageManager.GetTranslatedString("statusapp.fahrzeugloeschen");
        public string CancelText=> languageManager.GetTranslatedString("statusapp.abbrechen");
        public string DoneText=> languageManager.GetTranslatedString("statusapp.fertig");

        public string SelectionPlaceholder => languageManager.GetTranslatedString("bestellung.bitte_waehlen");
        public string HybridfahrzeugCaption => languageManager.GetTranslatedString("statusapp.hybrid");

        public bool FahrzeugartFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Fahrzeugart);
        public bool KraftstoffFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Kraftstoff);
        public bool EuronormFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Euronorm);
        public bool ErstzulassungFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Erstzulassung);
        public bool GewichtFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Gewicht);
        public bool CO2Fehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.CO2);
        public bool StandgeräuschFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Standgeräusch);
        public bool ZulassungslandFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Zulassungsland);
        public bool KennzeichenFehlt => fehlendeEigenschaften.HasFlag(Fahrzeugeigenschaft.Kennzeichen);

        #endregion

        /// <summary>
        /// Chains to the single-argument constructor to set Fahrzeug, then hides the delete option
        /// even when fehlendeEigenschaften is 0, unlike the id-based constructor.
        /// </summary>
        public FahrzeugEditViewModel(FahrzeugViewModel fahrzeug, Fahrzeugeigenschaft fehlendeEigenschaften) : this(fahrzeug)
        {
            this.fehlendeEigenschaften = fehlendeEigenschaften;
            forceHideDeleteOption = true;
        }

        public FahrzeugEditViewModel(FahrzeugViewModel fahrzeug)
        {
            Fahrzeug = fahrzeug;
        }

        /// <summary>
        /// Does not chain; the repository is disposed as soon as the vehicle is loaded, and an
        /// unknown id yields an empty FahrzeugViewModel instead of an exception.
        /// </summary>
        public FahrzeugEditViewModel(int fahrzeugId, Fahrzeugeigenschaft fehlendeEigenschaften)
        {
            using (var db = new FahrzeugRepository())
            {
                var fahrzeug = db.GetById(fahrzeugId);
                Fahrzeug = fahrzeug == null ? new FahrzeugViewModel() : new FahrzeugViewModel(fahrzeug);
            }

            this.fehlendeEigenschaften = fehlendeEigenschaften;
            // Here delete is forced hidden only when at least one missing property was passed;
            // with 0 it still depends on whether the loaded vehicle has an Id.
            forceHideDeleteOption = fehlendeEigenschaften != 0;
        }

        /// <summary>
        /// Starts from an empty vehicle with no missing flags, so delete is hidden only through the
        /// Id check.
        /// </summary>
        public FahrzeugEditViewModel() : this(new FahrzeugViewModel())
        {
        }
    }
}
