/*
 * Decides whether a vehicle may enter a German zone on a given date and returns an
 * EinfahrstatusResult. DetermineEinfahrstatus dispatches on the numeric zone id. Ids with
 * dedicated rules go to a zone-specific Check method, and every other id goes to the shared
 * green-sticker check. Most zone checks follow one pattern: a start date before which entry is
 * allowed, then exemption predicates tested before any vehicle data is demanded. Next comes a
 * FahrzeugRequirementValidator call naming the properties the following tests read, and then fuel,
 * Euro norm and vehicle class tests. The sticker helpers reduce the vehicle's German stickers to
 * one id, so "or worse" comparisons become set membership.
 */
using System;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Helpers;
using CommonServiceLocator;
using System.Collections.Generic;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class DeutschlandEinfahrstatusProvider : EinfahrstatusProvider
    {
        /// <summary>
        /// Zones with dedicated rules are matched in the switch and return at once; their results
        /// get no Shop assigned here. The if-chain below handles Neu-Ulm and zones that are lifted
        /// from a cut-off date. Any unmatched id, and the lifted zones before their cut-off, fall
        /// through to CheckGrüneZonen.
        /// </summary>
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            switch (zone.Id)
            {
                case 689: // Hamburg Blau Eins
                    return CheckHamburg1Blau(fahrzeug, date);
                case 1515: // Hamburg Blau Zwei
                    return CheckHamburg2Blau(fahrzeug, date);
                case 693: // Stuttgart Blau Euro 4
                    return CheckStuttgartBlauEuro4(fahrzeug, date);
                case 1922: // Stuttgart Blau
                    return CheckStuttgartBlauEuro5(fahrzeug, date);
                case 1524: // Berlin Blau
                    return CheckBerlinBlau(fahrzeug, date);
                case 1533: // Darmstadt Heinrichstraße
                    return CheckDarmstadtHeinrichstraße(fahrzeug, date);
                case 1534: // Darmstadt Hügelstraße
                    return CheckDarmstadtHügelstraße(fahrzeug, date);
                case 1551: // Düsseldorf Umweltspuren
                    return CheckDüsseldorfUmweltspuren(fahrzeug, date);
                case 1985: // Essen Umweltspur
                    return CheckEssenUmweltspur(fahrzeug, date);
                case 2050: // Wiesbaden Umweltspur
                    return CheckWiesbadenUmweltspur(fahrzeug, date);
                case 1931: // Dortmund Blau
                    return CheckDortmundBlau(fahrzeug, date);
                case 1976: // Mainz City 2021
                    return CheckMainzNOx(fahrzeug, date);
                case 2588: // Mainz Umweltspuren
                    return CheckMainzUmweltspuren(fahrzeug, date);
                case 2750: // Limburg NOx
                    return CheckLimburgNOx(fahrzeug, date);
            }

            // Neu-Ulm also accepts a yellow sticker (see CheckNeuUlm), and, like the green
            // fallback, its result gets a Shop attached.
            if (106 == zone.Id) // Neu-Ulm Plakette
            {
                var e = CheckNeuUlm(fahrzeug, date);
                e.Shop = new ShopViewModel();
                return e;
            }

            // Zones 97, 120 and 125/130/134 are fully lifted from their cut-off date. Before it,
            // control leaves the chain, so on the day before the cut-off the vehicle is still
            // judged by CheckGrüneZonen.
            if (97 == zone.Id) // Darmstadt Luftreinhaltung
            {
                if (date >= new DateTime(2020, 11, 1))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else if (120 == zone.Id) // Bremen Strecke
            {
                if (date >= new DateTime(2021, 5, 7))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else if (7441 == zone.Id) // München NOx
            {
                // München and Freiburg return their own results directly, so they never reach the
                // green fallback.
                return CheckMünchenNOx(fahrzeug, date);
            }
            else if (125 == zone.Id || // Duisburg
              130 == zone.Id || // Bremen Innenstadt
              134 == zone.Id) // Gelsenkirchen
            {
                if (date >= new DateTime(2023, 3, 1))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else if (129 == zone.Id) // Freiburg
            {
                return CheckFreiburg(fahrzeug, date);
            }

            // Fallback for every zone id not returned above; the Shop is attached to every
            // fallback result.
            var r = CheckGrüneZonen(fahrzeug, date);
            r.Shop = new ShopViewModel();
            return r;
        }

        /// <summary>
        /// Exemptions shared by most zones: classes L and T and ambulance, police, fire and
        /// military vehicles. The vehicle type is read by every predicate, hence the Fahrzeugart
        /// requirement first.
        /// </summary>
        private bool FälltUnterGenerelleAusnahmen(FahrzeugViewModel f)
        {
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);
            return IstL(f) || IstT(f) || IstKrankenwagen(f) || IstPolizei(f) || IstFeuerwehr(f) || IstMilitär(f);
        }
        /// <summary>
        /// Green-zone exemptions. The listed special vehicles are exempt outright. An Oldtimer only
        /// counts if it passes the 30-year age test against the checked date, so its first
        /// registration is demanded only in that branch.
        /// </summary>
        private bool FälltUnterGenerelleAusnahmenGrüneZonen(FahrzeugViewModel f, DateTime date)
        {
            if (IstArzt(f) || IstBehindertenfahrzeug(f) || IstMobilerKran(f) || IstBetonmischer(f) || IstKehrmaschine(f) || IstBagger(f) || IstSchneepflug(f))
            {
                return true;
            }
            if (IstOldtimer(f))
            {
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Erstzulassung);
                return OldtimerÄlterAlsJahre(f, 30, date);
            }
            return false;
        }
        /// <summary>
        /// Blue-zone exemption by fuel. &amp;&amp; binds tighter than ||, so this is true when the
        /// fuel is neither diesel nor petrol, or when the vehicle is a hybrid that is also electric
        /// or hydrogen. A plain diesel or petrol vehicle is never exempt here.
        /// </summary>
        private bool FälltUnterGenerelleAusnahmenBlaueZonen(FahrzeugViewModel f)
        {
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);
            return !IstDiesel(f) && !IstBenzin(f) || (IstHybrid(f) && (IstElektro(f) || IstWasserstoff(f)));
        }

        /// <summary>
        /// Reduces the vehicle's stickers to exactly one of green, yellow, red or none.
        /// SingleOrDefault yields null when none of these ids is present, which maps to
        /// PlaketteKeine. When two or more are present it throws InvalidOperationException; that is
        /// logged with the vehicle and its sticker ids and also treated as PlaketteKeine. Example:
        /// a vehicle holding both green and yellow counts as having no sticker and fails every
        /// green-zone check.
        /// </summary>
        private int PlaketteDesFahrzeugs(FahrzeugViewModel f)
        {
            try
            {
                // Only the four colour ids take part; the E sticker and any other ids are ignored
                // here.
                int[] plakettenIds = new int[] {
          PlaketteRepository.Deutschland.Plakette4Grün,
          PlaketteRepository.Deutschland.Plakette3Gelb,
          PlaketteRepository.Deutschland.Plakette2Rot,
          PlaketteRepository.Deutschland.PlaketteKeine,
        };
                int? plakette = f.Plaketten.Where(p => plakettenIds.Contains(p.Id)).Select(p => (int?)p.Id).SingleOrDefault();
                return plakette ?? PlaketteRepository.Deutschland.PlaketteKeine;
            }
            catch (InvalidOperationException e)
            {
                // The crash log is resolved from the service locator only on this failure path.
                ICrashLog crashLog = ServiceLocator.Current.GetInstance<ICrashLog>();
                crashLog.TrackError(e, new Dictionary<string, string>()
        {
          {"ID", "TMlOxnzQ7DYnO9Uky0cD"},
          {"Fahrzeug", f.ToString()},
          {"Plaketten", String.Join(",", f.Plaketten.Select(p => p.Id))}
        });
                return PlaketteRepository.Deutschland.PlaketteKeine;
            }
        }
        private bool KeinePlakette(FahrzeugViewModel f)
        {
            // True both when no colour sticker is held and when several are held (see
            // PlaketteDesFahrzeugs).
            return PlaketteDesFahrzeugs(f) == PlaketteRepository.Deutschland.PlaketteKeine;
        }
        /// <summary>
        /// Red or none; used for Neu-Ulm, so yellow and green pass there.
        /// </summary>
        private bool Plakette2OderSchlechter(FahrzeugViewModel f)
        {
            int[] plaketten = new int[] { PlaketteRepository.Deutschland.Plakette2Rot, PlaketteRepository.Deutschland.PlaketteKeine };
            int plakette = PlaketteDesFahrzeugs(f);
            return plaketten.Contains(plakette);
        }
        /// <summary>
        /// Yellow, red or none; used by the green-zone and Freiburg checks, so only green passes on
        /// the sticker alone.
        /// </summary>
        private bool Plakette3OderSchlechter(FahrzeugViewModel f)
        {
            int[] plaketten = new int[] { PlaketteRepository.Deutschland.Plakette3Gelb, PlaketteRepository.Deutschland.Plakette2Rot, PlaketteRepository.Deutschland.PlaketteKeine };
            int plakette = PlaketteDesFahrzeugs(f);
            return plaketten.Contains(plakette);
        }
        /// <summary>
        /// Scans all stickers directly rather than using PlaketteDesFahrzeugs, so the E sticker is
        /// found whether or not a colour sticker is also held.
        /// </summary>
        private bool HatEPlakette(FahrzeugViewModel f)
        {
            return f.Plaketten.Any(p => p.Id == PlaketteRepository.Deutschland.EPlakette);
        }
        /// <summary>
        /// Asks a new French provider whether the vehicle's French sticker is level 3 or better;
        /// Freiburg accepts this as an alternative to a green German sticker.
        /// </summary>
        private bool Critair3OderBesser(FahrzeugViewModel f)
        {
            FrankreichEinfahrstatusProvider provider = new FrankreichEinfahrstatusProvider();
            return provider.Plakette3OderBesser(f);
        }

        /// <summary>
        /// Standard green-zone rule: exempt vehicles get a special-rights result, and otherwise
        /// only a green sticker allows entry. hatPlakette is passed to every result, so an exempt
        /// vehicle without a sticker is allowed but flagged as having none.
        /// </summary>
        private EinfahrstatusResult CheckGrüneZonen(FahrzeugViewModel f, DateTime date)
        {
            bool hatPlakette = !KeinePlakette(f);
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenGrüneZonen(f, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
            }
            else if (Plakette3OderSchlechter(f))
            {
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else
            {
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
            }
        }

        /// <summary>
        /// Same as CheckGrüneZonen except the ban covers only red or none, so a yellow sticker
        /// suffices in Neu-Ulm.
        /// </summary>
        private EinfahrstatusResult CheckNeuUlm(FahrzeugViewModel f, DateTime date)
        {
            bool hatPlakette = !KeinePlakette(f);
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenGrüneZonen(f, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
            }
            else if (Plakette2OderSchlechter(f))
            {
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else
            {
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
            }
        }
        /// <summary>
        /// Exemptions are tested before the validator, so an exempt vehicle never needs fuel, Euro
        /// norm or first registration data. Otherwise a 30-year Oldtimer gets special rights and a
        /// diesel at Euro 5 or below is banned. Petrol vehicles and newer diesels are allowed.
        /// </summary>
        private EinfahrstatusResult CheckHamburg1Blau(FahrzeugViewModel f, DateTime date)
        {
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if (IstDiesel(f) && Euro5UndSchlechter(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// Like Hamburg 1, but a diesel at Euro 5 or below is banned only when it is class N2 or N3
        /// and passes the 3500 kg weight test. A Euro 5 diesel of any other class is allowed, which
        /// is why Fahrzeugart is also required.
        /// </summary>
        private EinfahrstatusResult CheckHamburg2Blau(FahrzeugViewModel f, DateTime date)
        {
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if (IstDiesel(f) && Euro5UndSchlechter(f))
            {
                if ((IstN2(f) || IstN3(f)) && GewichtGrößerAlsKg(f, 3500))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
                else
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// Same shape as Hamburg 1 with a lower threshold: diesels at Euro 4 or below are banned,
        /// so Euro 5 diesels pass.
        /// </summary>
        private EinfahrstatusResult CheckStuttgartBlauEuro4(FahrzeugViewModel f, DateTime date)
        {
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);
            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if (IstDiesel(f) && Euro4UndSchlechter(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// Only the general exemptions are consulted, not the blue fuel exemption, and they are
        /// checked even before the start date. From the start date, after the Oldtimer test, an M
        /// or N diesel at Euro 5 or below is banned; other classes are allowed whatever their fuel.
        /// </summary>
        private EinfahrstatusResult CheckStuttgartBlauEuro5(FahrzeugViewModel f, DateTime date)
        {
            if (FälltUnterGenerelleAusnahmen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if (date < new DateTime(2020, 7, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if ((IstM(f) || IstN(f)) && IstDiesel(f) && Euro5UndSchlechter(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// The closing date is tested first, so from then on every vehicle gets plain Erlaubt with
        /// no special-rights tagging. Before it, exempt vehicles get special rights even ahead of
        /// the start date. Between the start and closing dates, M or N diesels at Euro 5 or below
        /// are banned. No Oldtimer test is made, so Erstzulassung is not required.
        /// </summary>
        private EinfahrstatusResult CheckBerlinBlau(FahrzeugViewModel f, DateTime date)
        {
            if (date >= new DateTime(2022, 9, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if (date >= new DateTime(2019, 11, 22))
            {
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
                if ((IstM(f) || IstN(f)) && IstDiesel(f) && Euro5UndSchlechter(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
        /// <summary>
        /// Beyond the blue exemptions, the green-zone special vehicles get special rights. The ban
        /// covers classes M1 to M3 and N1 to N3 that are diesel at Euro 5 or below, or petrol at
        /// Euro 2 or below.
        /// </summary>
        private EinfahrstatusResult CheckDarmstadtHeinrichstraße(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2019, 6, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            if (IstArzt(f) || IstBehindertenfahrzeug(f) || IstMobilerKran(f) || IstBetonmischer(f) || IstKehrmaschine(f) || IstBagger(f) || IstSchneepflug(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            // Taxis get special rights only before this cut-off; later they fall through to the
            // retrofit and Euro norm tests like any other vehicle.
            if (IstTaxi(f) && date < new DateTime(2020, 7, 1))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            // A NOx retrofit allows entry before any class, fuel or Euro norm data is demanded.
            if (NachrüstungNOx(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if ((IstM1(f) || IstM2(f) || IstM3(f) || IstN1(f) || IstN2(f) || IstN3(f)) &&
              ((IstDiesel(f) && Euro5UndSchlechter(f)) || (IstBenzin(f) && Euro2UndSchlechter(f))))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// Identical to Heinrichstraße except that only M1 and N1 vehicles can be banned, so M2,
        /// M3, N2 and N3 pass.
        /// </summary>
        private EinfahrstatusResult CheckDarmstadtHügelstraße(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2019, 6, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            if (IstArzt(f) || IstBehindertenfahrzeug(f) || IstMobilerKran(f) || IstBetonmischer(f) || IstKehrmaschine(f) || IstBagger(f) || IstSchneepflug(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            if (IstTaxi(f) && date < new DateTime(2020, 7, 1))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            if (NachrüstungNOx(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            else if ((IstM1(f) || IstN1(f)) &&
              ((IstDiesel(f) && Euro5UndSchlechter(f)) || (IstBenzin(f) && Euro2UndSchlechter(f))))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            else
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
        }
        /// <summary>
        /// The rule applies only inside a window whose end is tested first; outside it everyone is
        /// allowed. Within it, only M or N vehicles can be let in by the lane rule: German
        /// registrations need a German E plate and foreign ones an E sticker. Anything else,
        /// including other classes, is banned.
        /// </summary>
        private EinfahrstatusResult CheckDüsseldorfUmweltspuren(FahrzeugViewModel f, DateTime date)
        {
            if (date >= new DateTime(2021, 3, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (date < new DateTime(2019, 4, 15))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (IstÖpnv(f) || IstTaxi(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            FahrzeugRequirementValidator requirements = new FahrzeugRequirementValidator(f);
            requirements.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);

            if ((IstM(f) || IstN(f))) {
                if (ZugelassenInLand(f, LandRepository.Deutschland))
                {
                    // The plate number is demanded only for German registrations, since only they
                    // are judged by plate.
                    requirements.AssureOrFail(Fahrzeugeigenschaft.Kennzeichen);
                    if (HatDeutschesEKennzeichen(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                    }
                }
                else if (HatEPlakette(f))
                {
                    // Foreign vehicle with an E sticker: an allowance via sticker, with the
                    // sticker flag set to true.
                    return EinfahrstatusResult.ErlaubnisPlakette(true, true);
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
        /// <summary>
        /// From the start date the lane is open only to public transport and ambulance, police,
        /// fire and military vehicles. These get plain Erlaubt rather than special rights, and no
        /// validator call is made.
        /// </summary>
        private EinfahrstatusResult CheckWiesbadenUmweltspur(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2021, 3, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (IstÖpnv(f) || IstPolizei(f) || IstKrankenwagen(f) || IstFeuerwehr(f) || IstMilitär(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
        /// <summary>
        /// Same rule as Wiesbaden with its own start date.
        /// </summary>
        private EinfahrstatusResult CheckEssenUmweltspur(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2020, 10, 27))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (IstÖpnv(f) || IstPolizei(f) || IstKrankenwagen(f) || IstFeuerwehr(f) || IstMilitär(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
        /// <summary>
        /// Exemptions, including the 30-year Oldtimer test, give special rights and are checked
        /// before registration country is demanded. Then, like Düsseldorf but without a class test,
        /// German registrations need an E plate and foreign ones an E sticker; all others are
        /// banned.
        /// </summary>
        private EinfahrstatusResult CheckDortmundBlau(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2020, 3, 2))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (IstÖpnv(f) || IstTaxi(f) || IstFeuerwehr(f) || IstMilitär(f) || IstKrankenwagen(f) || IstPolizei(f) || OldtimerÄlterAlsJahre(f, 30, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            FahrzeugRequirementValidator requirements = new FahrzeugRequirementValidator(f);
            requirements.AssureOrFail(Fahrzeugeigenschaft.Zulassungsland);

            if (ZugelassenInLand(f, LandRepository.Deutschland))
            {
                requirements.AssureOrFail(Fahrzeugeigenschaft.Kennzeichen);
                if (HatDeutschesEKennzeichen(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else if (HatEPlakette(f))
            {
                return EinfahrstatusResult.ErlaubnisPlakette(true, true);
            }

            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
        /// <summary>
        /// Only the blue fuel exemption comes before the validator. The further special vehicles
        /// and 30-year Oldtimers are tested after it, so they must have fuel, Euro norm and first
        /// registration set. The diesel Euro 5 and petrol Euro 2 bans apply to every class, since
        /// no M or N test is made.
        /// </summary>
        private EinfahrstatusResult CheckMainzNOx(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2021, 5, 3))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);
            if (IstBehindertenfahrzeug(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstMobilerKran(f) || OldtimerÄlterAlsJahre(f, 30, date) || IstPolizei(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            if (IstDiesel(f) && Euro5UndSchlechter(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }
            if (IstBenzin(f) && Euro2UndSchlechter(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        /// <summary>
        /// From the start date, public transport, taxis and fire, ambulance and police vehicles get
        /// special rights; everyone else is banned, with no vehicle data demanded.
        /// </summary>
        private EinfahrstatusResult CheckMainzUmweltspuren(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2020, 10, 12))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (IstÖpnv(f) || IstTaxi(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }

        /// <summary>
        /// Combines the green-zone exemptions (special vehicles, 30-year Oldtimers) with the blue
        /// fuel exemption; FälltUnterGenerelleAusnahmen is not called. Only M and N vehicles can
        /// then be banned: diesel at Euro 5 or below, or petrol at Euro 2 or below.
        /// </summary>
        private EinfahrstatusResult CheckLimburgNOx(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2022, 4, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (FälltUnterGenerelleAusnahmenGrüneZonen(f, date) || FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
            if (IstM(f) || IstN(f))
            {
                if (IstDiesel(f) && Euro5UndSchlechter(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
                if (IstBenzin(f) && Euro2UndSchlechter(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        /// <summary>
        /// Two stages for M and N diesels: from the start date Euro 4 or below is banned, and from
        /// the later date Euro 5 as well. Example: a Euro 5 diesel car is allowed in the first
        /// stage and banned from the second. Petrol vehicles and other classes that pass the
        /// validator are allowed.
        /// </summary>
        private EinfahrstatusResult CheckMünchenNOx(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2023, 2, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            if (FälltUnterGenerelleAusnahmenBlaueZonen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
            if (IstM(f) || IstN(f))
            {
                if (IstDiesel(f))
                {
                    if (Euro4UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    if (date >= new DateTime(2023, 10, 1) && Euro5UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        /// <summary>
        /// Green-zone rule with an alternative: a vehicle with yellow, red or no German sticker is
        /// still allowed when the French check passes. The allowance branch builds its result with
        /// the sticker flag fixed at true, not hatPlakette. Every outcome gets a Shop, and
        /// DetermineEinfahrstatus returns it unchanged.
        /// </summary>
        private EinfahrstatusResult CheckFreiburg(FahrzeugViewModel f, DateTime date)
        {
            bool hatPlakette = !KeinePlakette(f);
            bool hatCritair3 = Critair3OderBesser(f);
            EinfahrstatusResult erg;
            if (FälltUnterGenerelleAusnahmen(f) || FälltUnterGenerelleAusnahmenGrüneZonen(f, date))
            {
                erg = EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
            }
            else if (Plakette3OderSchlechter(f) && (!hatCritair3))
            {
                erg = EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else
            {
                erg = EinfahrstatusResult.ErlaubnisPlakette(true, true);
            }
            erg.Shop = new ShopViewModel();
            return erg;
        }
    }
}
