/*
 * Decides whether a vehicle may enter one of two zones at a given moment: DetermineEinfahrstatus
 * dispatches by zone id to one private check per zone. Each check first gives listed service
 * vehicles a special-right result. It then requires the vehicle properties it will read through
 * FahrzeugRequirementValidator.AssureOrFail. Finally it tests age, registration country, class,
 * weight, plate parity, weekday, hour and CO2 in a fixed order, and the first matching rule
 * returns.
 */
using System;
using System.Linq;
using BrimeVo.Data;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class GriechenlandEinfahrstatusProvider : EinfahrstatusProvider
    {
        /// <summary>
        /// Any zone id other than the two handled throws NotImplementedException naming the zone
        /// title, so only zones assigned to this provider may be passed in.
        /// </summary>
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            EinfahrstatusResult state;

            switch (zone.Id)
            {
                case 1587:
                    state = CheckAthenKleinerRing(fahrzeug, date);
                    break;

                case 1596:
                    state = CheckAthenGroßerRing(fahrzeug, date);
                    break;

                default:
                    throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
            }
            return state;
        }
        private EinfahrstatusResult CheckAthenGroßerRing(FahrzeugViewModel f, DateTime date)
        {
            // Exempt vehicles return before validation, so they need no complete vehicle data.
            if (IstArzt(f) || IstKrankenwagen(f) || IstKrankentransport(f) ||
                IstPolizei(f) || IstFeuerwehr(f) || IstMilitär(f) || IstKehrmaschine(f) || IstMüllwagen(f) || IstBehindertenfahrzeug(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            // Requires exactly the properties read below; a new rule that reads another property
            // must add it to this mask.
            new FahrzeugRequirementValidator(f)
                    .AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Erstzulassung | Fahrzeugeigenschaft.Gewicht | Fahrzeugeigenschaft.Zulassungsland);

            // The age cut is relative to the query year Y: a first registration in year Y-23 or
            // later passes, e.g. in 2024 anything from 2001 on. Non-Greek registration, a class
            // outside M and N, or 2500 kg or less also pass. Only older, Greek-registered M/N
            // vehicles over 2500 kg are banned.
            if (ZugelassenInOderNachJahr(f, date.Year - 23) || !ZugelassenInLand(f, LandRepository.Griechenland) ||
                (!IstM(f) && !IstN(f)) ||
                GewichtKleinerGleichKg(f, 2500))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
        private EinfahrstatusResult CheckAthenKleinerRing(FahrzeugViewModel f, DateTime date)
        {
            // Only in effect from 2022-10-10 until 2023-07-21
            if (date < new DateTime(2022, 10, 10) || date >= new DateTime(2023, 7, 21))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Same exemption list as the other ring, but it is checked only inside the active
            // period, since the date test returns first.
            if (IstArzt(f) || IstKrankenwagen(f) || IstKrankentransport(f) ||
                IstPolizei(f) || IstFeuerwehr(f) || IstMilitär(f) || IstKehrmaschine(f) || IstMüllwagen(f) || IstBehindertenfahrzeug(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f)
                    .AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart |
                                  Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Erstzulassung
                                  | Fahrzeugeigenschaft.Gewicht | Fahrzeugeigenschaft.CO2 | Fahrzeugeigenschaft.Zulassungsland | Fahrzeugeigenschaft.Kennzeichen);

            // Electric, hydrogen, 2200 kg or heavier, or any class but M1/N1 pass, so the rules
            // below only affect light M1/N1 combustion vehicles.
            if (IstElektro(f) || IstWasserstoff(f) ||
                GewichtGrößerGleichKg(f, 2200) ||
                (!IstM1(f) && !IstN1(f)))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Plate parity follows the calendar day: even days admit even plates, odd days admit
            // odd plates. For example, on the 14th an even plate returns here, and days 31 and 1
            // both count as odd.
            if (date.Day % 2 == 0 && GeradesKennzeichen(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (date.Day % 2 == 1 && UngeradesKennzeichen(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            // Reached only when plate parity does not match the day; vehicles registered outside
            // Greece still pass.
            if (!ZugelassenInLand(f, LandRepository.Griechenland))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Ban hours are Monday to Thursday 07:00 to 19:59 and Friday 07:00 to 14:59; only the
            // hour is compared, so 19:59 is inside and 20:00 outside.
            if (((new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday }).Contains(date.DayOfWeek) && date.Hour >= 7 && date.Hour < 20)
                || (date.DayOfWeek == DayOfWeek.Friday && date.Hour >= 7 && date.Hour < 15))
            {
                // The CO2 limit depends on the first-registration year. Before 2021 the limit is
                // 120 g and from 2021 on it is 145 g, so a 2019 car at 130 g is banned and a 2022
                // car at 130 g is not.
                if (ZugelassenVorJahr(f, 2021) && CO2GrößerAlsGramm(f, 120)
                     || (ZugelassenInOderNachJahr(f, 2021) && CO2GrößerAlsGramm(f, 145)))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            // A mismatched plate outside ban hours, or under its CO2 limit, passes.
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
    }
}
