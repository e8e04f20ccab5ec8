/*
 * Holds the outcome of an entry-status check for one vehicle and zone: whether entry is allowed or
 * forbidden, and which kind of Plakette or Registrierung the zone requires. It also records
 * whether the vehicle has that Plakette or Registrierung, whether buying one is offered, which
 * vehicle data is missing, and the warning and shop view models. Setters are internal, so only
 * this assembly fills a result, through the constructor or the static factories that set the
 * Plakette/Registrierung fields together. FehlendeFahrzeugeigenschaftenTextuell turns the
 * FehlendeFahrzeugeigenschaften flags into a translated, comma-separated list each time it is
 * read.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Services;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class EinfahrstatusResult
    {
        public Einfahrstatus Einfahrstatus { get; internal set; }
        public PlaketteRegistrierung PlaketteRegistrierungDerZone { get; internal set; }
        public bool PlaketteRegistrierungVorhanden { get; internal set; }
        public bool KannPlaketteRegistrierungKaufen { get; internal set; }
        public bool IstTemporäresFahrverbot { get; internal set; }
        public Fahrzeugeigenschaft FehlendeFahrzeugeigenschaften { get; internal set; }
        /// <summary>
        /// Builds the text fresh on every read from the current flags, so it follows later changes
        /// to FehlendeFahrzeugeigenschaften; with no flag set it returns an empty string.
        /// </summary>
        public string FehlendeFahrzeugeigenschaftenTextuell
        {
            get
            {
                var eigenschaften = new List<string>();

                // Resolved through the global service locator on each read, so a LanguageManager
                // must be registered before this property is used.
                var langManager = ServiceLocator.Current.GetInstance<LanguageManager>();

                // Enum.GetValues returns the members sorted by value, so the names appear in that
                // order however the flags were combined; a value holding only Kraftstoff and
                // Gewicht yields their two translated names joined by ", ".
                foreach (Fahrzeugeigenschaft f in Enum.GetValues(typeof(Fahrzeugeigenschaft)))
                {
                    if (FehlendeFahrzeugeigenschaften.HasFlag(f))
                    {
                        switch (f)
                        {
                            case Fahrzeugeigenschaft.Fahrzeugart:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.fahrzeugart"));
                                break;
                            case Fahrzeugeigenschaft.Kraftstoff:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.kraftstoffart"));
                                break;
                            case Fahrzeugeigenschaft.Euronorm:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.euronorm"));
                                break;
                            case Fahrzeugeigenschaft.Erstzulassung:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.zulassung"));
                                break;
                            case Fahrzeugeigenschaft.Gewicht:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.gewicht"));
                                break;
                            case Fahrzeugeigenschaft.CO2:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.co2.kurz"));
                                break;
                            case Fahrzeugeigenschaft.Standgeräusch:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.standgeraeusch"));
                                break;
                            case Fahrzeugeigenschaft.Zulassungsland:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.zulassungsland"));
                                break;
                            case Fahrzeugeigenschaft.Kennzeichen:
                                eigenschaften.Add(langManager.GetTranslatedString("statusapp.kennzeichen"));
                                break;
                            // Any member that HasFlag reports as set but that has no case here
                            // makes the whole property throw, so each new Fahrzeugeigenschaft
                            // member needs its own translation key here.
                            default:
                                throw new NotSupportedException();
                        }
                    }
                }

                return String.Join(", ", eigenschaften);
            }
        }
        public ZonenvorwarnartViewModel Zonenvorwarnart { get; internal set; }
        public ShopViewModel Shop { get; internal set; }

        /// <summary>
        /// Starts as true; among the factories here, only the Sonderrecht ones set it to false.
        /// </summary>
        public bool KannÜberschriebenWerden { get; internal set; } = true;
        
        /// <summary>
        /// Leaves every other property at its default (false or null, with KannÜberschriebenWerden
        /// true), which is the form CheckHelsinki uses for plain allowed and forbidden results.
        /// </summary>
        internal EinfahrstatusResult(Einfahrstatus status) {
            this.Einfahrstatus = status;
        }

        /// <summary>
        /// Allowed in a zone that requires a Plakette; hatPlakette records whether the vehicle has
        /// one, and darfPlaketteKaufen, true unless passed, records whether buying one is offered.
        /// </summary>
        internal static EinfahrstatusResult ErlaubnisPlakette(bool hatPlakette, bool darfPlaketteKaufen = true)
        {
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt) {
                PlaketteRegistrierungDerZone = PlaketteRegistrierung.Plakette,
                PlaketteRegistrierungVorhanden = hatPlakette,
                KannPlaketteRegistrierungKaufen = darfPlaketteKaufen
            };
        }

        /// <summary>
        /// Same fields as ErlaubnisPlakette, but with status Verboten.
        /// </summary>
        internal static EinfahrstatusResult VerbotPlakette(bool hatPlakette, bool darfPlaketteKaufen = true)
        {
            return new EinfahrstatusResult(Einfahrstatus.Verboten) { 
                PlaketteRegistrierungDerZone = PlaketteRegistrierung.Plakette,
                PlaketteRegistrierungVorhanden = hatPlakette,
                KannPlaketteRegistrierungKaufen = darfPlaketteKaufen
            };
        }

        /// <summary>
        /// Registrierung counterparts of the Plakette factories; they reuse the same two properties
        /// to describe the registration.
        /// </summary>
        internal static EinfahrstatusResult ErlaubnisRegistrierung(bool hatRegistrierung, bool darfRegistrierungKaufen = true)
        {
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt) {
                PlaketteRegistrierungDerZone = PlaketteRegistrierung.Registrierung,
                PlaketteRegistrierungVorhanden = hatRegistrierung,
                KannPlaketteRegistrierungKaufen = darfRegistrierungKaufen
            };
        }

        internal static EinfahrstatusResult VerbotRegistrierung(bool hatRegistrierung, bool darfRegistrierungKaufen = true)
        {
            return new EinfahrstatusResult(Einfahrstatus.Verboten) {
                PlaketteRegistrierungDerZone = PlaketteRegistrierung.Registrierung,
                PlaketteRegistrierungVorhanden = hatRegistrierung,
                KannPlaketteRegistrierungKaufen = darfRegistrierungKaufen
            };
        }

        /// <summary>
        /// Special-right permission, allowed and marked as not overridable;
        /// KannPlaketteRegistrierungKaufen is never set here, so it stays false.
        /// </summary>
        internal static EinfahrstatusResult ErlaubnisSonderrecht()
        {
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt) {
                KannÜberschriebenWerden = false
            };
        }

        /// <summary>
        /// Starts from ErlaubnisSonderrecht and only adds the zone's requirement and whether the
        /// vehicle holds it, so the result keeps KannÜberschriebenWerden false and offers no
        /// purchase.
        /// </summary>
        internal static EinfahrstatusResult ErlaubnisSonderrechtPlakette(bool hatPlakette)
        {
            var res = ErlaubnisSonderrecht();
            res.PlaketteRegistrierungDerZone = PlaketteRegistrierung.Plakette;
            res.PlaketteRegistrierungVorhanden = hatPlakette;
            return res;
        }

        internal static EinfahrstatusResult ErlaubnisSonderrechtRegistrierung(bool hatRegistrierung)
        {
            var res = ErlaubnisSonderrecht();
            res.PlaketteRegistrierungDerZone = PlaketteRegistrierung.Registrierung;
            res.PlaketteRegistrierungVorhanden = hatRegistrierung;
            return res;
        }
    }
}
