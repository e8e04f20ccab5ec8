/*
 * Decides entry for Spanish zones, mostly from the Spanish environmental plaque a vehicle holds
 * and from whether it is registered in Spain. DetermineEinfahrstatus first asserts vehicle class
 * and registration country and lets T vehicles through everywhere. It then dispatches by zone id
 * to one check per city or zone bundle and attaches a new ShopViewModel to every returned result.
 * PlaketteDesFahrzeugs reduces the vehicle's plaques to one Spanish plaque id, and the plaque
 * helpers compare that id against fixed sets. Spanish vehicles are judged by plaque, foreign ones
 * by fuel and Euro norm.
 */
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class SpanienEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            EinfahrstatusResult result;
            // The shop is set on both the exemption result and the zone result; unknown zones
            // throw before it is used.
            var shop = new ShopViewModel();
            var hatPlakette = !KeinePlakette(fahrzeug);
            // Runs for every zone, so class and registration country must be known even for zones
            // whose own check does not read them.
            if (FälltUnterGenerelleAusnahmen(fahrzeug))
            {
                result = EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette); result.Shop = shop; return result;
            }
            switch (zone.Id)
            {
                case 1173:
                    result = CheckBarcelona(fahrzeug, date);
                    break;
                case 1174:
                case 1176:
                case 10963:
                    result = CheckZonenbündel1(fahrzeug, date, zone.Id);
                    break;
                case 1172:
                    result = CheckMadridCentro(fahrzeug, date);
                    break;
                case 1895:
                case 1904:
                case 1913:
                    result = CheckZonenbündel2(fahrzeug);
                    break;
                case 3675:
                    result = CheckPalma(fahrzeug, date);
                    break;
                case 10854:
                case 10863:
                case 10872:
                    result = CheckZonenbündel3(fahrzeug, date, zone.Id);
                    break;
                default:
                    throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
            }
            result.Shop = shop;
            return result;
        }

        private bool FälltUnterGenerelleAusnahmen(FahrzeugViewModel f)
        {
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);
            return IstT(f);
        }

        /// <summary>
        /// Returns the single Spanish plaque among the vehicle's plaques, or PlaketteKeine when
        /// none matches; holding PlaketteKeine explicitly gives the same answer as holding nothing.
        /// </summary>
        private int PlaketteDesFahrzeugs(FahrzeugViewModel f)
        {
            try
            {
                var plakettenIds = new[] { PlaketteRepository.Spanien.Plakette0, PlaketteRepository.Spanien.PlaketteEco, PlaketteRepository.Spanien.PlaketteC, PlaketteRepository.Spanien.PlaketteB, PlaketteRepository.Spanien.PlaketteKeine };
                // SingleOrDefault throws InvalidOperationException when two Spanish plaques are
                // present, which the catch below turns into no plaque.
                var actualPlakette = f.Plaketten.Where(p => plakettenIds.Contains(p.Id)).Select(p => (int?)p.Id).SingleOrDefault();
                return actualPlakette ?? PlaketteRepository.Spanien.PlaketteKeine;
            }
            catch (InvalidOperationException ex)
            {
                // Sollte nicht passieren, Fehlermeldung loggen und gehe von keiner Plakette aus.
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "ID", "P3jEzJf5bOJ11Gz5FwLD" }, { "Fahrzeug", f.ToString() },
                    { "Plaketten", string.Join(",", f.Plaketten.Select(p => p.Id)) }
                });
                return PlaketteRepository.Spanien.PlaketteKeine;
            }
        }

        private bool KeinePlakette(FahrzeugViewModel f)
        {
            return PlaketteDesFahrzeugs(f) == PlaketteRepository.Spanien.PlaketteKeine;
        }

        private bool Plakette0(FahrzeugViewModel f)
        {
            return PlaketteDesFahrzeugs(f) == PlaketteRepository.Spanien.Plakette0;
        }

        private bool PlaketteEcoOderBesser(FahrzeugViewModel f)
        {
            // Only Eco and 0 count here; C and B do not.
            var plaketteOderBesser = new[] { PlaketteRepository.Spanien.PlaketteEco, PlaketteRepository.Spanien.Plakette0 };
            var plakette = PlaketteDesFahrzeugs(f);
            return plaketteOderBesser.Contains(plakette);
        }

        private bool PlaketteBOderBesser(FahrzeugViewModel f)
        {
            // Every real Spanish plaque is in this set, so it differs from KeinePlakette only in
            // how it is used at the call site.
            var plaketteOderBesser = new[] { PlaketteRepository.Spanien.PlaketteB, PlaketteRepository.Spanien.PlaketteC, PlaketteRepository.Spanien.PlaketteEco, PlaketteRepository.Spanien.Plakette0 };
            var plakette = PlaketteDesFahrzeugs(f);
            return plaketteOderBesser.Contains(plakette);
        }

        /// <summary>
        /// Serves zones 1174, 1176 and 10963, which share the plaque-or-emission logic but differ
        /// in start date and in which vehicle classes are subject.
        /// </summary>
        private EinfahrstatusResult CheckZonenbündel1(FahrzeugViewModel f, DateTime date, int zoneId)
        {
            var hatPlakette = !KeinePlakette(f);
            // Zone 10963 starts a year later than the other two, so it is allowed outright before
            // 2023.
            if (date < new DateTime(2023, 1, 1) && zoneId == 10963) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            // Before 2022 foreign vehicles pass, and Spanish ones pass with the plaque status
            // attached.
            if (date < new DateTime(2022, 1, 1))
            {
                if (!ZugelassenInLand(f, LandRepository.Spanien)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
            }
            // The exemption for vehicles for the disabled holds only in 1174 and 1176, not in
            // 10963.
            if (zoneId == 1176 || zoneId == 1174)
                if (IstBehindertenfahrzeug(f)) return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);


            var validator = new FahrzeugRequirementValidator(f);
            validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);
            bool pflichtenDesFahrzeugs;
            switch (zoneId)
            {
                case 1176:
                    pflichtenDesFahrzeugs = IstL(f) || IstM(f) || IstN(f);
                    break;
                case 1174:
                    pflichtenDesFahrzeugs = IstPkw(f) || IstGeländewagen(f);
                    break;
                case 10963:
                    pflichtenDesFahrzeugs = IstM1(f) || IstM2(f) || IstN1(f) || IstN3(f);
                    break;
                default:
                    // Not reached from DetermineEinfahrstatus, which only calls this with the
                    // three ids above.
                    throw new InvalidOperationException();
            }
            if (pflichtenDesFahrzeugs)
            {
                // A subject Spanish vehicle needs any Spanish plaque, B included; foreign vehicles
                // are instead judged by fuel and Euro norm, which are asserted only on that
                // branch.
                if (ZugelassenInLand(f, LandRepository.Spanien))
                {
                    if (!hatPlakette) return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }

                else
                {
                    validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
                    // Hybrids are never banned here; a Euro 3 diesel or a Euro 2 petrol car is.
                    if (!IstHybrid(f)) if ((IstDiesel(f) && Euro3UndSchlechter(f)) || (IstBenzin(f) && Euro2UndSchlechter(f))) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        /// <summary>
        /// Never bans: listed service and special vehicles get the special-right result, everything
        /// else the plaque permission.
        /// </summary>
        private EinfahrstatusResult CheckZonenbündel2(FahrzeugViewModel f)
        {
            var hatPlakette = !KeinePlakette(f);
            if (IstÖpnv(f) || IstPolizei(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstMüllwagen(f) ||
                IstKehrmaschine(f) || IstBagger(f) || IstMobilerKran(f) || IstBehindertenfahrzeug(f) || IstLeichenwagen(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        private EinfahrstatusResult CheckBarcelona(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);
            // True when the vehicle carries the Barcelona registration; used only from 2020 on.
            var hatRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.SpanienBarcelona);

            if (date >= new DateTime(2020, 1, 1))
            {
                // From 2020, listed special vehicles pass with a Spanish plaque, or else only with
                // the Barcelona registration.
                if (IstBehindertenfahrzeug(f) || IstFeuerwehr(f) || IstPolizei(f) || IstKrankenwagen(f) || IstMilitär(f) ||
                    IstLeichenwagen(f) || IstKrankentransport(f))
                {
                    if (ZugelassenInLand(f, LandRepository.Spanien) && hatPlakette) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                    if (!hatRegistrierung) return EinfahrstatusResult.VerbotRegistrierung(hatRegistrierung, true);
                    return EinfahrstatusResult.ErlaubnisRegistrierung(hatRegistrierung, true);
                }

                // Spanish vehicles outside that list need a plaque and are never checked for
                // registration.
                if (ZugelassenInLand(f, LandRepository.Spanien))
                {
                    if (!hatPlakette) return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                    return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                }

                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
                // Foreign vehicles must first pass the class-specific emission limits and then
                // also hold the Barcelona registration.
                if (IstL(f) && Euro1UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                if (IstM1(f) || IstN1(f))
                {
                    if (IstBenzin(f) && !IstHybrid(f) && Euro2UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    if (IstDiesel(f) && !IstHybrid(f) && Euro3UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
                if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f))
                {
                    // Unlike for M1 and N1, the hybrid exclusion applies only to diesel and petrol
                    // heavy vehicles; other fuels are never banned.
                    if (IstDiesel(f) || IstBenzin(f)) if (!IstHybrid(f) && Euro3UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }

                if (!hatRegistrierung) return EinfahrstatusResult.VerbotRegistrierung(hatRegistrierung, true);
                return EinfahrstatusResult.ErlaubnisRegistrierung(hatRegistrierung, true);
            }

            // Before 2020 everything is allowed; foreign vehicles pass false as the second
            // argument, Spanish ones true.
            if (!ZugelassenInLand(f, LandRepository.Spanien)) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, false);
            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        private EinfahrstatusResult CheckMadridCentro(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);
            // From 22 September 2021 L, M and N vehicles are checked; other classes fall through
            // to the plaque permission at the end.
            if (date >= new DateTime(2021, 9, 22))
            {
                if (IstBehindertenfahrzeug(f)) return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
                var validator = new FahrzeugRequirementValidator(f);
                validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);
                if (IstL(f) || IstM(f) || IstN(f))
                {
                    if (ZugelassenInLand(f, LandRepository.Spanien))
                    {
                        // Plaque 0 passes for every class, Eco or better only for M1, and B or
                        // better only for L vehicles between 07:00 and 21:59; at 22:00 an L
                        // vehicle with B is banned.
                        if (Plakette0(f)) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                        if (PlaketteEcoOderBesser(f) && IstM1(f)) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                        if (PlaketteBOderBesser(f) && IstL(f) && date.TimeOfDay >= new TimeSpan(7, 0, 0) && date.TimeOfDay < new TimeSpan(22, 0, 0))
                            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                    }

                    // Foreign vehicles use the same fuel and Euro norm limits as the first zone
                    // bundle.
                    validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
                    if (!IstHybrid(f))
                        if ((IstDiesel(f) && Euro3UndSchlechter(f)) || (IstBenzin(f) && Euro2UndSchlechter(f))) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }
            else
            {
                // Before 22 September 2021 foreign vehicles are banned outright, and Spanish ones
                // need a plaque from 1 November 2018.
                if (!ZugelassenInLand(f, LandRepository.Spanien)) return EinfahrstatusResult.VerbotPlakette(hatPlakette, false);

                if (date >= new DateTime(2018, 11, 1))
                    if (KeinePlakette(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        private EinfahrstatusResult CheckPalma(FahrzeugViewModel f, DateTime date)
        {
            // Before 5 September 2022 every vehicle may enter.
            if (date < new DateTime(2022, 9, 5)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            if (IstBehindertenfahrzeug(f) || IstFahrgemeinschaft(f)) return EinfahrstatusResult.ErlaubnisSonderrecht();

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff);
            // After the exemptions only T, electric and hydrogen vehicles pass; every other
            // vehicle is banned.
            if (IstT(f) || IstElektro(f) || IstWasserstoff(f)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            return new EinfahrstatusResult(Einfahrstatus.Verboten);

        }

        /// <summary>
        /// Serves zones 10854, 10863 and 10872 with the same time window and limits, plus a grace
        /// period for foreign N2 and N3 vehicles in 10863.
        /// </summary>
        private EinfahrstatusResult CheckZonenbündel3(FahrzeugViewModel f, DateTime date, int zoneId)
        {
            if (date < new DateTime(2022, 1, 1)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            var isWeekend = date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
            // Restrictions apply from 2022 on weekdays from 07:00 up to 19:59; at 20:00 or on a
            // Saturday everything passes.
            var withinTime = date.Hour >= 7 && date.Hour < 20;
            if (isWeekend || !withinTime) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            var validator = new FahrzeugRequirementValidator(f);
            validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);

            var hatPlakette = !KeinePlakette(f);
            // A Spanish vehicle needs any Spanish plaque.
            if (ZugelassenInLand(f, LandRepository.Spanien))
            {
                if (hatPlakette) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            // In zone 10863 foreign N2 and N3 vehicles pass until 1 May 2026 without an emission
            // check.
            if (zoneId == 10863) if (IstN2(f) || IstN3(f)) if (date < new DateTime(2026, 5, 1)) return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
            validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
            // An L vehicle at Euro 1 or worse is banned; so is a non-hybrid M1 or N1 diesel at
            // Euro 3 or petrol at Euro 2 or worse, and any heavy diesel or petrol vehicle at Euro
            // 3 or worse, hybrid or not.
            if (IstL(f) && Euro1UndSchlechter(f) ||
                ((IstM1(f) || IstN1(f)) && !IstHybrid(f) && ((IstDiesel(f) && Euro3UndSchlechter(f)) || (IstBenzin(f) && Euro2UndSchlechter(f)))) ||
                ((IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) && (IstDiesel(f) || IstBenzin(f)) && Euro3UndSchlechter(f)))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }
    }
}
