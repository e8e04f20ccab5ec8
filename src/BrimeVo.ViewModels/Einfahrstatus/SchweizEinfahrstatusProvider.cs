/*
 * Decides entry only for zone 1868 through CheckGenf; any other zone throws
 * NotImplementedException naming the zone title.
 */
using BrimeVo.Models;
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class SchweizEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            switch (zone.Id)
            {
                case 1868: return CheckGenf(fahrzeug, date);
                default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone "+zone.Titel+" bestimmen.");
            }
        }

        private EinfahrstatusResult CheckGenf(FahrzeugViewModel f, DateTime date)
        {
            if (IstPolizei(f) || IstBehindertenfahrzeug(f) || IstTaxi(f) || IstSchneepflug(f) || IstMüllwagen(f) || 
                IstMilitär(f) || IstMobilerKran(f) || IstKehrmaschine(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstBagger(f))
                return EinfahrstatusResult.ErlaubnisSonderrecht();

            // Before 15 January 2022 M2, M3 and N vehicles get a special-right result; from that
            // date, and for all other vehicles at any date, the result is a plain Erlaubt, so this
            // check never bans.
            if (date < new DateTime(2022, 1, 15)) if (IstM2(f) || IstM3(f) || IstN(f)) return EinfahrstatusResult.ErlaubnisSonderrecht();
            
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
    }
}
