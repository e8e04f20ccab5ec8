/*
 * Works out whether a vehicle may enter a French low-emission zone at a given moment, as an
 * EinfahrstatusResult. DetermineEinfahrstatus first applies nationwide exemptions and then hands
 * the vehicle to one zone-specific check, chosen by the zone id. The zone checks share a small set
 * of helpers: PlaketteDesFahrzeugs reads the vehicle's single French sticker, the
 * PlaketteXOderSchlechter predicates turn it into inclusive grade bands, and IstFeiertagFR
 * supplies public holidays for time-window rules. Most zone checks compare the date with staged
 * thresholds and return the first ban that matches, falling back to a permission that carries the
 * sticker flag. No state is kept between calls, so the provider can be reused freely.
 */
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Globals;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Linq;
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    /// <summary>
    /// Holds the French zone rules for the EinfahrstatusProvider base class, whose IstX and weight
    /// helpers the checks below rely on.
    /// </summary>
    public class FrankreichEinfahrstatusProvider : EinfahrstatusProvider
    {
        /// <summary>
        /// The date carries both the day and the time of day, because several zones allow entry
        /// only outside certain hours or on weekends and holidays.
        /// </summary>
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            // A fresh ShopViewModel is attached to every result returned from here, including the
            // result of the general exemption branch.
            var shop = new ShopViewModel();
            // Computed once so that the exemption result can report whether the vehicle has a
            // recognised sticker; each zone check computes its own flag again.
            var hatPlakette = !KeinePlakette(fahrzeug);

            EinfahrstatusResult result;

            // Exemptions take precedence over every zone rule: a matching vehicle gets a
            // special-rights result without the zone id ever being looked at.
            if (FälltUnterGenerelleAusnahmen(fahrzeug))
            {
                result = EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
                result.Shop = shop;
                return result;
            }

            // Several zone ids share one check; ids not listed here fall through to CheckZpaZpad,
            // which always allows entry.
            switch (zone.Id)
            {
                case 3:
                    result = CheckParisGroßraumZFE(fahrzeug, date);
                    break;
                case 4:
                    result = CheckGrenobleErweitertZFE(fahrzeug, date);
                    break;
                case 29:
                    result = CheckStraßburgZFE(fahrzeug, date);
                    break;
                // Both ids run the same rules; the id is passed on to the check but takes no part
                // in its decision.
                case 1560:
                case 1569:
                    result = CheckParisA86ZFE(fahrzeug, date, zone.Id);
                    break;
                case 1886:
                    result = CheckLyonZentralZFE(fahrzeug, date);
                    break;
                case 1967:
                    result = CheckNancyZPA(fahrzeug);
                    break;
                // Both ids share the tunnel rule, which is based on the Euronorm rather than the
                // sticker.
                case 2597:
                case 2598:
                    result = CheckTunnel(fahrzeug, date);
                    break;
                // The id is needed here because the two lanes differ in start date and in the end
                // of their daily window.
                case 2624:
                case 2625:
                    result = CheckUmweltspuren(fahrzeug, date, zone.Id);
                    break;
                case 2678:
                    result = CheckRouenZFE(fahrzeug, date);
                    break;
                case 2642:
                    result = CheckReimsZFE(fahrzeug, date);
                    break;
                case 7:
                    result = CheckLilleZFE(fahrzeug, date);
                    break;
                case 2687:
                    result = CheckTolouseZFE(fahrzeug, date);
                    break;
                case 2786:
                    result = CheckSaintEtienneZFE(fahrzeug, date);
                    break;
                case 2795:
                    result = CheckNizzaZFE(fahrzeug, date);
                    break;
                case 2813:
                    result = CheckMontpellierZFE(fahrzeug, date);
                    break;
                case 3657:
                    result = CheckMarseilleZFE(fahrzeug, date);
                    break;
                case 7612:
                    result = CheckLyonErweitertZFE(fahrzeug, date);
                    break;
                case 3648:
                case 3666:
                    result = CheckAmiensBordeaux(fahrzeug, date);
                    break;
                case 3680:
                case 3682:
                    result = CheckClermontFerrandLimoges(fahrzeug, date);
                    break;
                case 7603:
                    result = CheckGrenobleZentralZFE(fahrzeug, date);
                    break;
                // Unknown zones are treated as allowed, while still reporting whether the vehicle
                // carries a sticker.
                default:
                    result = CheckZpaZpad(fahrzeug);
                    break;
            }

            // None of the zone checks returns null, so this assignment is reached with a valid
            // result on every branch.
            result.Shop = shop;
            return result;
        }

        #region helpers

        /// <summary>
        /// The Fahrzeugart requirement is asserted first because every IstX test below depends on
        /// the vehicle type being known.
        /// </summary>
        private bool FälltUnterGenerelleAusnahmen(FahrzeugViewModel f)
        {
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            return (IstT(f) ||
                    IstPolizei(f) ||
                    IstKrankenwagen(f) ||
                    IstFeuerwehr(f) ||
                    IstMilitär(f) ||
                    IstÖpnv(f) ||
                    IstZoll(f) ||
                    IstArzt(f) ||
                    IstSchneepflug(f));
        }

        /// <summary>
        /// Checks eight fixed-date holidays and four movable holidays derived from Easter Sunday.
        /// </summary>
        private bool IstFeiertagFR(DateTime date)
        {
            // The time of day is dropped so the equality checks against the Easter-based dates
            // work for any hour of that day.
            date = date.Date;

            if ((date.Month == 1 && date.Day == 1) ||
                (date.Month == 5 && date.Day == 1) ||
                (date.Month == 5 && date.Day == 8) ||
                (date.Month == 7 && date.Day == 14) ||
                (date.Month == 8 && date.Day == 15) ||
                (date.Month == 11 && date.Day == 1) ||
                (date.Month == 11 && date.Day == 11) ||
                (date.Month == 12 && date.Day == 25))
                return true;

            // Ascension falls 39 days after Easter Sunday, and 39 mod 7 = 4 makes it a Thursday;
            // Whit Monday falls 50 days after, and 50 mod 7 = 1 makes it a Monday.
            var ostersonntag = DateTimeExtensions.Ostersonntag(date.Year);
            var ostermontag = ostersonntag.AddDays(1);
            var christihimmelfahrt = ostersonntag.AddDays(39);
            var pfingstmontag = ostersonntag.AddDays(50);

            if (date == ostersonntag || date == ostermontag || date == christihimmelfahrt || date == pfingstmontag)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the id of the vehicle's French sticker, using CritairKeine when the vehicle has
        /// none of the seven French ids.
        /// </summary>
        private int PlaketteDesFahrzeugs(FahrzeugViewModel f)
        {
            try
            {
                var plakettenIds = new[] { PlaketteRepository.Frankreich.CritairEGrün, PlaketteRepository.Frankreich.Critair1Violett, PlaketteRepository.Frankreich.Critair2Gelb, PlaketteRepository.Frankreich.Critair3Orange, PlaketteRepository.Frankreich.Critair4Braun, PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };

                // Stickers from other countries are filtered out first. SingleOrDefault gives null
                // when nothing matches and throws InvalidOperationException when two or more
                // French stickers match.
                int? result = f.Plaketten
                    .Where(p => plakettenIds.Contains(p.Id))
                    .Select(p => (int?)p.Id)
                    .SingleOrDefault();

                // A vehicle without any French sticker is treated exactly like one that has the
                // explicit CritairKeine sticker.
                return result ?? PlaketteRepository.Frankreich.CritairKeine;
            }
            catch (System.InvalidOperationException e)
            {
                // When the vehicle carries several French stickers, the error is logged with the
                // vehicle and all its sticker ids, and the vehicle is then treated as having no
                // sticker instead of failing the whole check.
                var crashLog = ServiceLocator.Current.GetInstance<ICrashLog>();
                crashLog.TrackError(e, new Dictionary<string, string> {
                    { "ID", "6LDYxXodUHAU2hGheI7h" },
                    { "Fahrzeug", f.ToString() },
                    { "Plaketten", string.Join(",", f.Plaketten.Select(p => p.Id)) }
                });
                return PlaketteRepository.Frankreich.CritairKeine;
            }
        }

        /// <summary>
        /// Because PlaketteDesFahrzeugs falls back to CritairKeine, this is also true for vehicles
        /// with no sticker at all and for those with conflicting stickers.
        /// </summary>
        private bool KeinePlakette(FahrzeugViewModel f)
        {
            return PlaketteDesFahrzeugs(f) == PlaketteRepository.Frankreich.CritairKeine;
        }

        /// <summary>
        /// The OderSchlechter bands are inclusive and nested, and each one contains CritairKeine. A
        /// Critair4Braun vehicle therefore matches the 4, 3, 2 and 1 bands, but not the 5 band.
        /// </summary>
        private bool Plakette5OderSchlechter(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }
        private bool Plakette4OderSchlechter(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair4Braun, PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }

        private bool Plakette3OderSchlechter(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair3Orange, PlaketteRepository.Frankreich.Critair4Braun, PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }

        /// <summary>
        /// Unlike the OderSchlechter bands, this band leaves out CritairKeine, Critair4Braun and
        /// Critair5Grau.
        /// </summary>
        public bool Plakette3OderBesser(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair3Orange, PlaketteRepository.Frankreich.Critair2Gelb, PlaketteRepository.Frankreich.Critair1Violett, PlaketteRepository.Frankreich.CritairEGrün };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }

        private bool Plakette2OderSchlechter(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair2Gelb, PlaketteRepository.Frankreich.Critair3Orange, PlaketteRepository.Frankreich.Critair4Braun, PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }

        private bool Plakette1OderSchlechter(FahrzeugViewModel f)
        {
            var plaketten = new[] { PlaketteRepository.Frankreich.Critair1Violett, PlaketteRepository.Frankreich.Critair2Gelb, PlaketteRepository.Frankreich.Critair3Orange, PlaketteRepository.Frankreich.Critair4Braun, PlaketteRepository.Frankreich.Critair5Grau, PlaketteRepository.Frankreich.CritairKeine };
            var plakette = PlaketteDesFahrzeugs(f);

            return plaketten.Contains(plakette);
        }

        #endregion

        #region CheckZFEShared

        /// <summary>
        /// Holds the exemptions that both Paris zones share. It returns a result when one of them
        /// applies, and null when the caller must go on to its sticker stages.
        /// </summary>
        private EinfahrstatusResult CheckParisZFEShared(FahrzeugViewModel f, DateTime date, bool hatPlakette)
        {
            if (IstBehindertenfahrzeug(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);

            // Classic vehicles are allowed only inside this fixed window; before and after it,
            // they fall through to the later rules.
            if (date >= new DateTime(2019, 7, 1) && date < new DateTime(2021, 1, 1) && IstOldtimer(f))
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

            // The restrictions apply only from 08:00 up to, but not including, 20:00. A vehicle at
            // 07:59 or at 20:00 is allowed before its type is even checked.
            if (date.Hour < 8 || date.Hour >= 20)
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

            var validator = new FahrzeugRequirementValidator(f);
            validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            // On weekends and French holidays only some vehicle types are exempt; all others still
            // fall through to the caller's stages.
            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || IstFeiertagFR(date))
            {
                if (IstL(f))
                    return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

                // The weight is asserted only on this branch, so vehicles that are not M1 or N1
                // never need a weight to be known.
                if (IstM1(f) || IstN1(f))
                {
                    validator.AssureOrFail(Fahrzeugeigenschaft.Gewicht);
                    if (GewichtKleinerGleichKg(f, 3500))
                        return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                }
            }
            // Null here means that no shared exemption applied, not that entry was refused.
            return null;
        }
        #endregion


        #region France Check Functions

        /// <summary>
        /// Adds a 30-year classic exemption ahead of the shared Paris rules, then applies sticker
        /// stages checked from the latest threshold down.
        /// </summary>
        private EinfahrstatusResult CheckParisGroßraumZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            // Checked before the shared rules, so a qualifying classic vehicle gets special rights
            // at any hour.
            if (OldtimerÄlterAlsJahre(f, 30, date))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);

            var result = CheckParisZFEShared(f, date, hatPlakette);

            if (result != null)
                return result;

            // Every stage returns the same ban, so the order only decides which condition fires
            // first. A Critair3Orange car after the 2024-09 threshold skips the 2030 and 2025
            // stages and is banned at the 2024 stage; before that threshold it is allowed, because
            // orange is in neither the 4 nor the 5 band.
            if (date >= new DateTime(2030, 1, 1) && Plakette1OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2025, 1, 1) && Plakette2OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2024, 9, 1) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2019, 7, 1) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (Plakette5OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Follows the same pattern as the wider Paris zone, but has no classic exemption, starts
        /// later, and uses its own stage dates.
        /// </summary>
        private EinfahrstatusResult CheckParisA86ZFE(FahrzeugViewModel f, DateTime date, int zoneId)
        {
            var hatPlakette = !KeinePlakette(f);
            var result = CheckParisZFEShared(f, date, hatPlakette);

            if (result != null)
                return result;

            // Before the zone starts, the result is built without the sticker flag that the other
            // results carry; the shared exemptions still take effect before this point.
            if (date < new DateTime(2019, 7, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            if (date >= new DateTime(2030, 1, 1) && Plakette1OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2024, 1, 1) && Plakette2OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2023, 7, 1) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // No date is needed here: every earlier date has already returned, so the 4-or-worse
            // ban applies from the zone's start onward.
            if (Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Vehicles for which IstL or IstM holds are always allowed. For the rest, only the one
        /// date band that contains the date is applied, because the bands are linked with else-if.
        /// </summary>
        private EinfahrstatusResult CheckGrenobleErweitertZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            // Vehicles for which IstL or IstM holds never reach any band, so the bands only affect
            // other vehicle types.
            if (IstL(f) || IstM(f))
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

            // The bands run from newest to oldest. A date in 2023 falls in the 2022-07 band only,
            // so just N vehicles in the 3-or-worse band are banned, and the older 4 and 5 bands
            // are skipped.
            if (date >= new DateTime(2025, 7, 1))
            {
                if (Plakette2OderSchlechter(f) && IstN(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else if (date >= new DateTime(2022, 7, 1))
            {
                if (Plakette3OderSchlechter(f) && IstN(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else if (date >= new DateTime(2020, 7, 1))
            {
                if (Plakette4OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else if (date >= new DateTime(2019, 5, 2))
            {
                // In this band the vehicle type is not checked, so any remaining vehicle in the
                // 5-or-worse band is banned.
                if (Plakette5OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }
            else
            {
                // Before the first band, the zone applies only from 06:00 up to 19:00 on working
                // days. Outside that window, or on a holiday, entry is allowed.
                if (date.Hour < 6 || date.Hour >= 19 || date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || IstFeiertagFR(date))
                    return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

                // Within that working-day window, only vehicles without a sticker are turned away.
                if (KeinePlakette(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Uses calendar years for the staged bans from 2022. For earlier years it applies a
        /// separate rule set that depends on vehicle type, weight, fuel and time of day.
        /// </summary>
        private EinfahrstatusResult CheckStraßburgZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            // Each stage compares only the year, so every one of these bans takes effect on the
            // first of January.
            if (date.Year >= 2025 && Plakette2OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2024 && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2023 && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2022 && Plakette5OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // From 2022 onward this whole block is skipped, and the yearly stages above are the
            // only restrictions.
            if (date.Year < 2022)
            {
                var validator = new FahrzeugRequirementValidator(f);
                validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

                // This is the only ban in the file that sets KannÜberschriebenWerden to false.
                if (IstN3(f))
                {
                    var verbot = EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                    verbot.KannÜberschriebenWerden = false;
                    return verbot;
                }

                if (IstL(f) || IstM(f))
                    return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

                if (IstN2(f))
                {
                    validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Gewicht);

                    // Electric or hydrogen N2 vehicles up to 7500 kg have a longer morning window,
                    // from 06:30 up to 11:30. Outside it they fall through to the shorter window
                    // check below and then to the sticker checks.
                    if (IstElektro(f) || IstWasserstoff(f))
                    {
                        if (GewichtKleinerGleichKg(f, 7500) && date.TimeOfDay >= new TimeSpan(6, 30, 0) && date.TimeOfDay < new TimeSpan(11, 30, 0))
                            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                    }

                    // Any N2 vehicle up to 7500 kg is allowed from 06:30 up to 10:30. A diesel N2
                    // at 11:00 fails this check and goes on to the sticker bans.
                    if (GewichtKleinerGleichKg(f, 7500) && date.TimeOfDay >= new TimeSpan(6, 30, 0) && date.TimeOfDay < new TimeSpan(10, 30, 0))
                        return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
                }

                // The 4-or-worse ban starts mid-year. Before it, only the 5-or-worse check below
                // can ban.
                if (date >= new DateTime(2019, 9, 1) && Plakette4OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

                if (Plakette5OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Bans N vehicles from 2020 by sticker. It adds staged bans for L and M1 from 2022, and
        /// from 2025 bans N, L and M1 vehicles in the 2-or-worse band.
        /// </summary>
        private EinfahrstatusResult CheckLyonZentralZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (IstBehindertenfahrzeug(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            // The N stages compare whole years, while the L/M1 stages below start on the first of
            // September.
            if (date.Year >= 2020 && IstN(f) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2021 && IstN(f) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // Vehicles for which none of IstL, IstM1 and IstN holds are allowed at every date in
            // this zone.
            if (date >= new DateTime(2022, 9, 1))
            {
                if (IstL(f) || IstM1(f))
                {
                    if (Plakette5OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            if (date >= new DateTime(2023, 9, 1))
            {
                if (IstL(f) || IstM1(f))
                {
                    if (Plakette4OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            if (date >= new DateTime(2024, 9, 1))
            {
                if (IstL(f) || IstM1(f))
                {
                    if (Plakette3OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            // This last stage is the first one to cover L, M1 and N vehicles together.
            if (date >= new DateTime(2025, 9, 1))
            {
                if (IstL(f) || IstM1(f) || IstN(f))
                {
                    if (Plakette2OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Every vehicle is allowed here. The listed service vehicles receive a special-rights
        /// result instead of a plain permission.
        /// </summary>
        private EinfahrstatusResult CheckNancyZPA(FahrzeugViewModel f)
        {
            var hatPlakette = !KeinePlakette(f);

            if (IstAbschleppdienst(f) || IstArzt(f) || IstBehindertenfahrzeug(f) ||
                IstKehrmaschine(f) || IstKrankentransport(f) || IstKrankenwagen(f) ||
                IstMüllwagen(f) || IstÖpnv(f) || IstTierarzt(f) || IstFeuerwehr(f) ||
                IstPolizei(f) || IstZoll(f)
                )
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// This is the fallback for zones without specific rules: the vehicle is always allowed,
        /// and the result records whether it has a sticker.
        /// </summary>
        private EinfahrstatusResult CheckZpaZpad(FahrzeugViewModel f)
        {
            return EinfahrstatusResult.ErlaubnisPlakette(!KeinePlakette(f), true);
        }

        /// <summary>
        /// This rule depends on the Euronorm and the vehicle type only; the French sticker plays no
        /// part.
        /// </summary>
        private EinfahrstatusResult CheckTunnel(FahrzeugViewModel f, DateTime date)
        {
            // Before the tunnel rule starts, the result is built without any sticker flag.
            if (date < new DateTime(2020, 10, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Euronorm);

            // Only N2 and N3 vehicles can be banned here. Other types pass even with an old
            // Euronorm.
            if (IstN2(f) || IstN3(f))
            {
                if (Euro4UndSchlechter(f))
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        /// <summary>
        /// Handles the two lanes with their own start date and daily end time. Both windows open at
        /// 08:00, so zone 2625 runs from 08:00 to 09:30 and zone 2624 from 08:00 to 17:30.
        /// </summary>
        private EinfahrstatusResult CheckUmweltspuren(FahrzeugViewModel f, DateTime date, int zoneId)
        {
            DateTime von;
            TimeSpan bisUhrzeit;

            if (zoneId == 2625)
            {
                von = new DateTime(2020, 9, 28);
                bisUhrzeit = new TimeSpan(9, 30, 0);
            }
            else if (zoneId == 2624)
            {
                von = new DateTime(2020, 12, 21);
                bisUhrzeit = new TimeSpan(17, 30, 0);
            }
            else
            {
                // The switch in DetermineEinfahrstatus sends only ids 2624 and 2625 here, so this
                // branch is reached only if the method is called directly with another id.
                throw new ArgumentException("zoneId");
            }

            // Before the lane starts, the plain result carries no sticker information.
            if (date < von)
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            // Public transport and taxis are exempt before the vehicle's type and weight are
            // asserted, so these are not needed for them.
            if (IstÖpnv(f) || IstTaxi(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(!KeinePlakette(f));

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Gewicht);

            // Heavy vehicles are banned at every hour and on every day once the lane has started.
            // The one exception is a motor home with the CritairEGrün sticker.
            if (GewichtGrößerGleichKg(f, 3500) && !(IstWohnmobil(f) && PlaketteDesFahrzeugs(f) == PlaketteRepository.Frankreich.CritairEGrün))
                return new EinfahrstatusResult(Einfahrstatus.Verboten);

            // Within the weekday window, only CritairEGrün vehicles stay allowed, because every
            // other grade and a missing sticker fall in the 1-or-worse band. A Critair1Violett car
            // at 09:00 in zone 2625 is banned, while at 10:00 it falls through to the permissive
            // fallback.
            if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday && !IstFeiertagFR(date) && date.TimeOfDay >= new TimeSpan(8, 0, 0) && date.TimeOfDay < bisUhrzeit)
            {
                if (IstL(f) || IstM(f) || IstN(f))
                {
                    if (Plakette1OderSchlechter(f))
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            // Outside the window, or for vehicles that pass, the generic permission applies.
            return CheckZpaZpad(f);
        }

        /// <summary>
        /// The stages here split by vehicle type: L vehicles have their own date for the 4-or-worse
        /// ban, separate from all other types.
        /// </summary>
        private EinfahrstatusResult CheckRouenZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            if (date.Year >= 2025 && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // For L vehicles in the 4-or-worse band, the ban starts a year later than it does for
            // other types.
            if (date >= new DateTime(2023, 9, 1) && Plakette4OderSchlechter(f) && IstL(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // Vehicles that are not L are banned in the 4-or-worse band from this date. The N-only
            // stage below can still fire on earlier dates.
            if (date >= new DateTime(2022, 9, 1) && Plakette4OderSchlechter(f) && !IstL(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2021, 7, 1) && Plakette4OderSchlechter(f) && IstN(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Bioethanol vehicles are allowed outright. After that, only M and N vehicles are subject
        /// to the staged sticker bans.
        /// </summary>
        private EinfahrstatusResult CheckReimsZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff);

            // Checked before the vehicle type, so the fuel exemption applies to every category.
            if (IstBioethanol(f))
                return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);

            // Vehicles for which neither IstM nor IstN holds skip every stage and are allowed.
            if (IstM(f) || IstN(f))
            {
                if (date.Year >= 2024 && Plakette3OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

                if (date.Year >= 2023 && Plakette4OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

                if (date >= new DateTime(2021, 9, 1) && Plakette5OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Nothing is restricted before 2025, and the result built then carries no sticker flag.
        /// After that, only N vehicles in the 4-or-worse band are banned.
        /// </summary>
        private EinfahrstatusResult CheckLilleZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (date < new DateTime(2025, 1, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            if (IstN(f) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// From 2023 the yearly stages apply to every vehicle type. The two earlier stages, which
        /// start in the middle of a year, ban N vehicles only.
        /// </summary>
        private EinfahrstatusResult CheckTolouseZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            if (date.Year >= 2024 && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2023 && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // This N-only stage matters only for late 2022, because from 2023 the general
            // 4-or-worse stage above already covers N.
            if (date >= new DateTime(2022, 9, 1) && Plakette4OderSchlechter(f) && IstN(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2021, 12, 1) && Plakette5OderSchlechter(f) && IstN(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Only N vehicles are restricted. The start date is checked before the type is asserted,
        /// so earlier dates need no vehicle data.
        /// </summary>
        private EinfahrstatusResult CheckSaintEtienneZFE(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2022, 1, 31))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            var hatPlakette = !KeinePlakette(f);

            if (IstN(f))
            {
                if (date.Year >= 2027 && Plakette3OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

                if (date.Year >= 2025 && Plakette5OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

                // After the start, an N vehicle without a French sticker is banned even before the
                // 2025 stage applies.
                if (!hatPlakette)
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// From the start date, M2, M3, N2 and N3 vehicles in the 5-or-worse band are banned. The
        /// yearly stages then tighten this band for that group and add M1 and N1 a year behind.
        /// </summary>
        private EinfahrstatusResult CheckNizzaZFE(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2022, 1, 31))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            var hatPlakette = !KeinePlakette(f);

            // Vehicles for which IstL holds match none of these groups, so they are allowed at
            // every date in this zone.
            if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f))
            {
                if (Plakette5OderSchlechter(f))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            // From 2023, the M1/N1 group is treated the way the heavier group was at the start.
            if (date.Year >= 2023)
            {
                if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f))
                {
                    if (Plakette4OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }

                if (IstM1(f) || IstN1(f))
                {
                    if (Plakette5OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            if (date.Year >= 2024)
            {
                if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f))
                {
                    if (Plakette3OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }

                if (IstM1(f) || IstN1(f))
                {
                    if (Plakette4OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Each later year bans a wider band and adds more vehicle types; at the start, M1 vehicles
        /// are banned only when they have no sticker. Example: an M1 car with Critair4Braun is
        /// allowed in 2023 and banned from 2024.
        /// </summary>
        private EinfahrstatusResult CheckMontpellierZFE(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2022, 7, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            var hatPlakette = !KeinePlakette(f);

            // At the start, M1 vehicles are banned only without a sticker, while M2, M3 and N
            // vehicles are banned in the 5-or-worse band.
            if ((IstM1(f) && KeinePlakette(f)) || ((IstM2(f) || IstM3(f) || IstN(f)) && Plakette5OderSchlechter(f)))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date.Year >= 2023)
            {
                if ((IstM1(f) && Plakette5OderSchlechter(f)) || ((IstM2(f) || IstM3(f) || IstN(f)) && Plakette4OderSchlechter(f)))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            if (date.Year >= 2024)
            {
                if (((IstM1(f) || IstL(f)) && Plakette4OderSchlechter(f)) || ((IstM2(f) || IstM3(f) || IstN(f)) && Plakette3OderSchlechter(f)))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            if (date.Year >= 2025)
            {
                if (((IstM1(f) || IstL(f) || IstN1(f)) && Plakette3OderSchlechter(f)) || ((IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) && Plakette2OderSchlechter(f)))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            if (date.Year >= 2028)
            {
                if (IstL(f) || IstM(f) || IstN(f))
                {
                    if (Plakette2OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Applies staged bans by sticker only, with no check of vehicle type, so no type needs to
        /// be asserted.
        /// </summary>
        private EinfahrstatusResult CheckMarseilleZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (date >= new DateTime(2024, 9, 1) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2023, 9, 1) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2022, 9, 1) && Plakette5OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// The stages are listed oldest first, but since each one returns the same ban, the order
        /// does not change the outcome.
        /// </summary>
        private EinfahrstatusResult CheckLyonErweitertZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (date >= new DateTime(2023, 9, 1) && Plakette5OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2025, 1, 1) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2026, 1, 1) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Before 2025 the result is built without a sticker flag. From then on, every vehicle type
        /// in the 3-or-worse band is banned.
        /// </summary>
        private EinfahrstatusResult CheckAmiensBordeaux(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (date < new DateTime(2025, 1, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            if (Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Follows the same schedule as CheckAmiensBordeaux, but only N vehicles can be banned.
        /// </summary>
        private EinfahrstatusResult CheckClermontFerrandLimoges(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            if (date < new DateTime(2025, 1, 1))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            if (IstN(f) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Applies stages to M1 and N vehicles only. Other types are allowed at every date.
        /// </summary>
        private EinfahrstatusResult CheckGrenobleZentralZFE(FahrzeugViewModel f, DateTime date)
        {
            var hatPlakette = !KeinePlakette(f);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            if (date >= new DateTime(2023, 7, 1))
            {
                // At this first stage, N vehicles already face the stricter 3-or-worse band, while
                // M1 vehicles face the 5-or-worse band.
                if ((IstM1(f) && Plakette5OderSchlechter(f)) || (IstN(f) && Plakette3OderSchlechter(f)))
                    return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
            }

            if (date >= new DateTime(2024, 1, 1) && IstM1(f) && Plakette4OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            if (date >= new DateTime(2025, 1, 1) && IstM1(f) && Plakette3OderSchlechter(f))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            // From 2028, M1 and N share the 2-or-worse band, so only vehicles with CritairEGrün or
            // Critair1Violett pass.
            if (date >= new DateTime(2028, 1, 1))
            {
                if (IstM1(f) || IstN(f))
                {
                    if (Plakette2OderSchlechter(f))
                        return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);
                }
            }

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        #endregion
    }
}
