/*
 * Decides entry for Danish zones: the zone argument is not read, so every zone gets the same rule,
 * and each result carries a Shop. Vehicle class, fuel, Euro norm and first registration are
 * demanded up front. Everything except M and N diesels is then allowed; those must meet a
 * date-dependent mix of Euro norm and registration year.
 */
using System;
using System.Linq;
using BrimeVo.Data;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class DänemarkEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            EinfahrstatusResult erg = CheckDänischeZonen(fahrzeug, date);
            erg.Shop = new ShopViewModel();
            return erg;
        }

        private EinfahrstatusResult CheckDänischeZonen(FahrzeugViewModel f, DateTime date)
        {
            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);
            // Whether the vehicle holds a Danish registration; this is the flag on every result,
            // and at the end it turns a failed check into an allowance.
            bool hatDortEinePlakette = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.Dänemark);

            if (!IstDiesel(f))
            {
                return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
            }
            if (!IstM(f) && !IstN(f))
            {
                return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
            }
            // M1 diesels pass until the cut-off; after it, only if first registered in 2012 or
            // later.
            if (IstM1(f))
            {
                if (date < new DateTime(2023, 10, 1) || ZugelassenInOderNachJahr(f, 2012))
                {
                    return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                }
            }
            else if (IstN1(f))
            {
                // N1 rules tighten in three stages, latest tested first: registration from a given
                // day, then Euro 5 with a 2009 or later year, then Euro 4 in the earliest stage.
                if (date >= new DateTime(2023, 7, 1))
                {
                    if (ZugelassenAbDatum(f, new DateTime(2016, 9, 1)))
                    {
                        return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                    }
                }
                else if (date >= new DateTime(2022, 7, 2))
                {
                    if (Euro5UndBesser(f) && ZugelassenInOderNachJahr(f, 2009))
                    {
                        return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                    }
                }
                else
                {
                    if (Euro4UndBesser(f))
                    {
                        return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                    }
                }
            }
            else // M oder N
            {
                // Other M and N classes: from the year 2022, Euro 6 and a 2015 or later
                // registration are needed; before that, Euro 5 suffices. This tier is chosen by
                // calendar year, not by full date.
                if (date.Year >= 2022)
                {
                    if (Euro6UndBesser(f) && ZugelassenInOderNachJahr(f, 2015))
                    {
                        return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                    }
                }
                else
                {
                    if (Euro5UndBesser(f))
                    {
                        return EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true);
                    }
                }
            }
            // A diesel M or N vehicle that failed its tier is still allowed if it holds a Danish
            // registration; otherwise it is banned.
            return hatDortEinePlakette
              ? EinfahrstatusResult.ErlaubnisRegistrierung(hatDortEinePlakette, true)
              : EinfahrstatusResult.VerbotRegistrierung(hatDortEinePlakette, true);
        }
    }
}
