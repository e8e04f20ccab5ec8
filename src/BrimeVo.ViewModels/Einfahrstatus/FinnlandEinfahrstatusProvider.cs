/*
 * Decides entry status for Finnish zones; only the zone with Id 1209 is handled, through
 * CheckHelsinki, and any other zone throws NotImplementedException. CheckHelsinki applies
 * Euronorm-based rules to vehicles matching IstÖpnv or IstMüllwagen and otherwise allows entry.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class FinnlandEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            EinfahrstatusResult einfahrstatus;

            if (zone.Id == 1209)
            {
                einfahrstatus = CheckHelsinki(fahrzeug);
            }
            else
            {
                throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
            }

            return einfahrstatus;
        }

        /// <summary>
        /// Both blocks run for a vehicle matching both predicates; each first requires a Euronorm,
        /// so a vehicle without one throws FahrzeugRequirementException instead of getting a
        /// result.
        /// </summary>
        private EinfahrstatusResult CheckHelsinki(FahrzeugViewModel f)
        {
            if (IstÖpnv(f))
            {
                var v = new FahrzeugRequirementValidator(f);

                v.AssureOrFail(Fahrzeugeigenschaft.Euronorm);

                // Forbidden when Euro2UndSchlechter holds and NachrüstungPM does not; otherwise
                // checking goes on to the next block.
                if (Euro2UndSchlechter(f) && !NachrüstungPM(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            if (IstMüllwagen(f))
            {
                var v = new FahrzeugRequirementValidator(f);

                v.AssureOrFail(Fahrzeugeigenschaft.Euronorm);

                if (Euro4UndSchlechter(f) && !NachrüstungNOx(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
    }
}
