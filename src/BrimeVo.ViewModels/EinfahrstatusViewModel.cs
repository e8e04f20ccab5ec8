/*
 * Works out, for one vehicle, one zone and one date, whether the vehicle may enter, and turns that
 * result into display state: status, color, picture name, description, explanatory text and an
 * optional extra button. DetermineEinfahrstatusAsync runs the work on a worker thread under a
 * lock. It takes a permanent result from exemptions or a country-specific provider, lets zone
 * notices up the parent chain override it, adds a pre-warning if entry is still allowed, and then
 * EinfahrstatusAuswerten maps the result onto the properties. A done flag turns later calls into
 * no-ops until Reset clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonServiceLocator;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Globals;
using BrimeVo.Models;
using BrimeVo.ViewModels.Einfahrstatus;

namespace BrimeVo.ViewModels
{
	public partial class EinfahrstatusViewModel
	{
        /// <summary>
        /// Zone, vehicle and date are fixed at construction and read by every evaluation step, so
        /// checking another date needs a new instance.
        /// </summary>
        public ZoneViewModel Zone { get; }
        public FahrzeugViewModel Fahrzeug { get; }
        public DateTime AtDate { get; }

        public string FahrzeugName => Fahrzeug?.Name;

        /// <summary>
        /// Written inside the lock, either by the subscription branch or by EinfahrstatusAuswerten,
        /// so it is only meaningful once DetermineEinfahrstatusAsync has completed.
        /// </summary>
        public Einfahrstatus.Einfahrstatus Status { get; private set; }

        public string StatusBeschreibung { get; private set; }

        public string StatusImageComic { get; private set; }
        public FormattedString Erklärung { get; private set; }
        public EinfahrstatusDetailButtonMode ZusatzButtonMode { get; private set; }
        public ShopViewModel Shop { get; private set; }
        public string ZusatzButtonText { get; private set; }
        /// <summary>
        /// Flag set of vehicle properties that a provider reported as missing; it is cleared to 0
        /// on each evaluation and filled only for the FehlendeFahrzeugeigenschaften status.
        /// </summary>
        public Fahrzeugeigenschaft FehlendeEigenschaften { get; private set; }
        /// <summary>
        /// Shared by DetermineEinfahrstatusAsync and Reset, so a reset cannot interleave with a
        /// running evaluation and two evaluations cannot write the display properties at the same
        /// time.
        /// </summary>
        private readonly object einfahrstatusLock = new object();
	    /// <summary>
	    /// Milliseconds slept after a delayed evaluation.
	    /// </summary>
	    public const int Delay = 500;

        public EinfahrstatusViewModel(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime atDate)
        {
            Zone = zone;
            Fahrzeug = fahrzeug;
            AtDate = atDate;
        }

        /// <summary>
        /// Once true, DetermineEinfahrstatusAsync returns at once, keeping the already computed
        /// properties until Reset sets it back to false.
        /// </summary>
        private bool doneLoading = false;

        /// <summary>
        /// Awaiting this only guarantees that the properties are filled; it returns nothing, and
        /// the caller reads Status, Erklärung and the rest afterwards. With delayed true, the
        /// worker thread sleeps Delay ms inside the lock before finishing.
        /// </summary>
        public async Task DetermineEinfahrstatusAsync(bool delayed = false)
        {
            await Task.Run(() =>
            {
                lock (einfahrstatusLock)
                {
                    if (doneLoading)
                        return;
                    // A missing vehicle exits without setting doneLoading, so the next call tries
                    // again.
                    if (Fahrzeug == null)
                        return;
                    
                    // This branch also returns before doneLoading is set, so every call repeats
                    // it, and none of the evaluation steps below run for such vehicles.
                    if (Fahrzeug.NeedsSubscription)
                    {
                        Status = Einfahrstatus.Einfahrstatus.NichtVerfügbar;
                        StatusColor = GlobalColors.EinfahrstatusDisabled;
                        StatusImageComic = "ErdeUnbekannt";
                        StatusBeschreibung = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.needssubscription");
                        Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.needssubscription.detail");
                        return;
                    }
                    
                    // The order matters: each step receives the previous result. Both override
                    // steps leave a result untouched when KannÜberschriebenWerden is false, and
                    // the pre-warning only applies to a result that is still Erlaubt after any
                    // temporary override.
                    var einfahrstatusResult = BestimmeDauerhaftenEinfahrstatus();
                    einfahrstatusResult = BestimmeTemporärenEinfahrstatus(einfahrstatusResult);
                    einfahrstatusResult = BestimmeZonenvorwarnung(einfahrstatusResult);
                    EinfahrstatusAuswerten(einfahrstatusResult);

                    // A missing-properties result skips the pause, so the edit-vehicle prompt
                    // shows without waiting.
                    if (delayed && einfahrstatusResult.Einfahrstatus != Einfahrstatus.Einfahrstatus.FehlendeFahrzeugeigenschaften)
						System.Threading.Thread.Sleep (Delay);
                    
                    doneLoading = true;
                }
            });
        }

        private bool IstUnmotorisiert()
        {
            // True when the vehicle type id is one of these five entries; such vehicles bypass the
            // providers entirely.
            return new [] {FahrzeugartRepository.Fußgänger, FahrzeugartRepository.Fahrrad, FahrzeugartRepository.Pferd, FahrzeugartRepository.Skateboard, FahrzeugartRepository.Tretroller}.Contains(Fahrzeug.FahrzeugartId);
        }

        private bool HatAusnahmegenehmigung()
        {
            // An exemption counts only when its Id equals this zone's Id; exemptions of parent
            // zones are not considered here.
            return Fahrzeug.Ausnahmen.Any(a => a.Id == Zone.Id);
        }

        /// <summary>
        /// Only clears the done flag; the old display properties stay visible until the next
        /// DetermineEinfahrstatusAsync overwrites them.
        /// </summary>
        public void Reset()
        {
            lock (einfahrstatusLock)
                doneLoading = false;
        }

        private EinfahrstatusResult BestimmeDauerhaftenEinfahrstatus()
        {
            // Unmotorized vehicles and vehicles with an exemption for this zone get the
            // special-right result without asking any provider.
            if (IstUnmotorisiert() || HatAusnahmegenehmigung())
                return Einfahrstatus.EinfahrstatusResult.ErlaubnisSonderrecht();

            // Only FahrzeugRequirementException is turned into a result; the
            // NotImplementedException from GetProvider for an unknown country passes out of the
            // task to whoever awaits DetermineEinfahrstatusAsync.
            try
            {
                return GetProvider(Zone.LandId).DetermineEinfahrstatus(Zone, Fahrzeug, AtDate);
            }
            catch (FahrzeugRequirementException e)
            {
                return new EinfahrstatusResult(Einfahrstatus.Einfahrstatus.FehlendeFahrzeugeigenschaften)
                {
                    FehlendeFahrzeugeigenschaften = e.FehlendeEigenschaften
                };
            }
        }

        /// <summary>
        /// Picks the provider by the zone's country id and builds a new instance on every call, so
        /// providers hold no state between evaluations.
        /// </summary>
        private EinfahrstatusProvider GetProvider(int landId)
        {
            switch (landId)
            {
                case LandRepository.Belgien:
                    return new BelgienEinfahrstatusProvider();
                case LandRepository.Dänemark:
                    return new DänemarkEinfahrstatusProvider();
                case LandRepository.Deutschland:
                    return new DeutschlandEinfahrstatusProvider();
                case LandRepository.Finnland:
                    return new FinnlandEinfahrstatusProvider();
                case LandRepository.Frankreich:
                    return new FrankreichEinfahrstatusProvider();
                case LandRepository.Griechenland:
                    return new GriechenlandEinfahrstatusProvider();
                case LandRepository.Großbritannien:
                    return new GroßbritannienEinfahrstatusProvider();
                case LandRepository.Niederlande:
                    return new NiederlandeEinfahrstatusProvider();
                case LandRepository.Norwegen:
                    return new NorwegenEinfahrstatusProvider();
                case LandRepository.Österreich:
                    return new ÖsterreichEinfahrstatusProvider();
                case 170:
                    return new PolenEinfahrstatusProvider();
                case LandRepository.Portugal:
                    return new PortugalEinfahrstatusProvider();
                case LandRepository.Schweden:
                    return new SchwedenEinfahrstatusProvider();
                case LandRepository.Schweiz:
                    return new SchweizEinfahrstatusProvider();
                case LandRepository.Spanien:
                    return new SpanienEinfahrstatusProvider();
                case LandRepository.Tschechien:
                    return new TschechienEinfahrstatusProvider();
                case LandRepository.Ungarn:
                    return new UngarnEinfahrstatusProvider();
                default:
                    throw new NotImplementedException(
                        $"Kein Einfahrstatusprovider für Land mit ID {landId} registriert.");
            }
        }

        private EinfahrstatusResult BestimmeTemporärenEinfahrstatus(EinfahrstatusResult einfahrstatusResult)
        {
            // Results marked as not overridable keep their permanent status regardless of zone
            // notices.
            if (!einfahrstatusResult.KannÜberschriebenWerden)
                return einfahrstatusResult;

            var listeAllerZonen = new List<ZoneViewModel>();

            // Collects the zone and all its ancestors, nearest first. The do-while always adds
            // Zone itself, so the list has at least one entry and Aggregate below never runs on an
            // empty sequence.
            var zoneEntry = Zone;
            do
            {
                listeAllerZonen.Add(zoneEntry);
                zoneEntry = zoneEntry.Elternzone;
            } while (zoneEntry != null);

            // Reduces the notices of the whole chain to one. A null notice, or one that lifts an
            // earlier notice, counts as none; two such give null; one real notice beats none;
            // between two real notices, the one with the larger Zonenstatus.Status wins. For a
            // single zone, Aggregate returns that zone's notice unchanged without calling the
            // lambda.
            var zonenmeldung = listeAllerZonen
                .Select(z => z.GetZonenmeldungForFahrzeugAtDate(Fahrzeug, AtDate))
                .ToList()
                .Aggregate((a, b) =>
                {
                    var aes = a?.HebtZonenmeldungAuf ?? true;
                    var bes = b?.HebtZonenmeldungAuf ?? true;

                    if (aes && bes)
                        return null;
                    if (aes)
                        return b;
                    if (bes)
                        return a;

                    // On equal status, a is kept, which in the left-to-right fold is the notice
                    // from the zone nearer to Zone.
                    if (a.Zonenstatus.Status < b.Zonenstatus.Status)
                        return b;
                    return a;
                });

            // The lifting check is repeated because the single-zone case bypasses the lambda and
            // can return a lifting notice. Only a Zonenstatus of Erlaubt becomes Erlaubt; every
            // other notice status becomes Verboten, and the result is marked temporary.
            if (zonenmeldung != null && zonenmeldung.HebtZonenmeldungAuf == false)
            {
                einfahrstatusResult.Einfahrstatus = zonenmeldung.Zonenstatus.Status == ZonenstatusEnum.Erlaubt
                    ? Einfahrstatus.Einfahrstatus.Erlaubt
                    : Einfahrstatus.Einfahrstatus.Verboten;
                einfahrstatusResult.IstTemporäresFahrverbot = true;
            }

            return einfahrstatusResult;
        }

        private EinfahrstatusResult BestimmeZonenvorwarnung(EinfahrstatusResult einfahrstatusResult)
        {
            // Only an overridable result that currently allows entry can be downgraded to a
            // warning; a ban is never softened into one.
            if (!einfahrstatusResult.KannÜberschriebenWerden || einfahrstatusResult.Einfahrstatus != Einfahrstatus.Einfahrstatus.Erlaubt)
                return einfahrstatusResult;

            var zonenvorwarnung = Zone.GetZonenvorwarnungAtDate(AtDate);
            if (zonenvorwarnung != null && zonenvorwarnung.IsWarnung)
            {
                einfahrstatusResult.Einfahrstatus = Einfahrstatus.Einfahrstatus.Warnung;
                einfahrstatusResult.Zonenvorwarnart = zonenvorwarnung.Zonenvorwarnart;
            }

            return einfahrstatusResult;
        }

        /// <summary>
        /// Maps the final result onto the display properties. It runs only inside the lock in
        /// DetermineEinfahrstatusAsync.
        /// </summary>
        private void EinfahrstatusAuswerten(EinfahrstatusResult einfahrstatusResult)
        {
            using (var zonenstatusRepository = new ZonenstatusRepository())
            {
                // The shop, extra button and missing properties are reset first so that values
                // from a previous evaluation do not survive a Reset. A status outside the four
                // branches below leaves StatusColor, StatusBeschreibung, StatusImageComic and
                // Erklärung as they were.
                Shop = null;
                ZusatzButtonText = string.Empty;
                ZusatzButtonMode = EinfahrstatusDetailButtonMode.Hidden;
                Status = einfahrstatusResult.Einfahrstatus;
                FehlendeEigenschaften = (Fahrzeugeigenschaft)0;

                if (einfahrstatusResult.Einfahrstatus == Einfahrstatus.Einfahrstatus.Erlaubt)
                {
                    StatusColor = GlobalColors.EinfahrstatusErlaubt;
                    StatusBeschreibung = new ZonenstatusViewModel(zonenstatusRepository.GetErlaubt()).Titel;
                    StatusImageComic = "ErdeErlaubt";

                    // There is no default case, so a value outside these three leaves Erklärung
                    // unchanged.
                    switch (einfahrstatusResult.PlaketteRegistrierungDerZone)
                    {
                        case PlaketteRegistrierung.Keine:
                            Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.erlaubt");
                            break;
                        case PlaketteRegistrierung.Plakette:
                            if (einfahrstatusResult.PlaketteRegistrierungVorhanden)
                                Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.erlaubtmitplakette");
                            else
                                Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.erlaubtohneplakette");
                            break;
                        case PlaketteRegistrierung.Registrierung:
                            if (einfahrstatusResult.PlaketteRegistrierungVorhanden)
                                Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.erlaubtmitregistrierung");
                            else
                                Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.erlaubtohneregistrierung");
                            break;
                    }
                }

                else if (einfahrstatusResult.Einfahrstatus == Einfahrstatus.Einfahrstatus.Warnung)
                {
                    StatusColor = GlobalColors.EinfahrstatusWarnung;
                    // The warning title comes from the pre-warning kind stored by
                    // BestimmeZonenvorwarnung, resolved for AtDate.
                    StatusBeschreibung = einfahrstatusResult.Zonenvorwarnart.GetTitelForDate(AtDate);
                    StatusImageComic = "ErdeVorwarnung";
                    Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.vorwarnungaktiv");
                }

                else if (einfahrstatusResult.Einfahrstatus == Einfahrstatus.Einfahrstatus.Verboten)
                {
                    StatusColor = GlobalColors.EinfahrstatusVerboten;
                    StatusBeschreibung = new ZonenstatusViewModel(zonenstatusRepository.GetVerboten()).Titel;
                    StatusImageComic = "ErdeFahrverbot";

                    // A ban that cannot be overridden always gets the plain ban text, whatever
                    // sticker or registration rules the zone has.
                    if (!einfahrstatusResult.KannÜberschriebenWerden)
                    {
                        Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verboten");
                    }
                    else
                    {
                        switch (einfahrstatusResult.PlaketteRegistrierungDerZone)
                        {
                            case PlaketteRegistrierung.Keine:
                                Erklärung = (FormattedString)ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verboten");
                                break;
                            case PlaketteRegistrierung.Plakette:
                                // Three outcomes: no purchase possible gives the plain ban text; a
                                // sticker is held but entry is still banned, so the text says
                                // whether the ban is temporary or permanent; no sticker gives a
                                // text pointing to buying one, with a shop button if the result
                                // carries a shop.
                                if (!einfahrstatusResult.KannPlaketteRegistrierungKaufen)
                                    Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verboten");
                                else if (einfahrstatusResult.PlaketteRegistrierungVorhanden)
                                {
                                    if (einfahrstatusResult.IstTemporäresFahrverbot)
                                    {
                                        Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotentemporaer");
                                    }
                                    else
                                    {
                                        Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotenendgueltig");
                                    }
                                }
                                else
                                {
                                    Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotenohneplakette");
		                            // The shop button appears only when a shop is known; otherwise
		                            // the mode stays Hidden from the reset above.
		                            if (einfahrstatusResult.Shop != null)
		                            {
			                            Shop = einfahrstatusResult.Shop;
			                            ZusatzButtonText = ServiceLocator.Current.GetInstance<LanguageManager>()
				                            .GetTranslatedString("statusapp.plakettebestellen");
			                            ZusatzButtonMode = EinfahrstatusDetailButtonMode.Shop;
		                            }
                                }
                                break;
                            case PlaketteRegistrierung.Registrierung:
                                // Same three-way choice as the sticker case, with
                                // registration-specific texts and button label.
                                if (!einfahrstatusResult.KannPlaketteRegistrierungKaufen)
                                    Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verboten");
                                else if (einfahrstatusResult.PlaketteRegistrierungVorhanden)
                                {
                                    if (einfahrstatusResult.IstTemporäresFahrverbot)
                                    {
                                        Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotentemporaerregistrierung");
                                    }
                                    else
                                    {
                                        Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotenendgueltigregistrierung");
                                    }
                                }
                                else
                                {
                                    Erklärung = (FormattedString) ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.verbotenohneregistrierung");
		                            if (einfahrstatusResult.Shop != null)
		                            {
			                            Shop = einfahrstatusResult.Shop;
			                            ZusatzButtonText = ServiceLocator.Current.GetInstance<LanguageManager>()
				                            .GetTranslatedString("statusapp.registrierungbestellen");
			                            ZusatzButtonMode = EinfahrstatusDetailButtonMode.Shop;
		                            }
                                }
                                break;
                        }
                    }
                }

                else if (einfahrstatusResult.Einfahrstatus == Einfahrstatus.Einfahrstatus.FehlendeFahrzeugeigenschaften)
                {
                    StatusColor = GlobalColors.EinfahrstatusIncomplete;
                    StatusBeschreibung = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fahrzeugeigenschaftenunvollstaendig");
                    StatusImageComic = "ErdeUnbekannt";
                    // The translated template receives the textual list of missing properties as
                    // its {0} argument and is parsed into formatted text, unlike the plain casts
                    // used elsewhere. The edit-vehicle button is always shown here.
                    Erklärung = FormattedString.Parse(string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.einfahrerklaerung.fahrzeugeigenschaftenunvollstaendig"), einfahrstatusResult.FehlendeFahrzeugeigenschaftenTextuell));
                    FehlendeEigenschaften = einfahrstatusResult.FehlendeFahrzeugeigenschaften;
                    ZusatzButtonText = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fahrzeugbearbeiten");
                    ZusatzButtonMode = EinfahrstatusDetailButtonMode.EditFahrzeug;
                }
            }
        }
	}
}
