/*
 * Decides entry for the two Prague zones, where heavy vehicles need a zone-specific registration.
 * DetermineEinfahrstatus dispatches by zone id and throws NotImplementedException for any other
 * zone. The date is not used. Each check asserts class and weight, and the result always carries
 * whether the registration is present.
 */
using BrimeVo.Data;
using BrimeVo.Models;
using System;
using System.Linq;

namespace BrimeVo.ViewModels.Einfahrstatus
{

    public class TschechienEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            switch (zone.Id)
            {
                case 1211: return CheckPrag1(fahrzeug);
                case 1212: return CheckPrag2(fahrzeug);
                default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
            }
        }

        private EinfahrstatusResult CheckPrag1(FahrzeugViewModel f)
        {
            var hasRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.TschechienPrag1);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Gewicht);
            // Only M2, M3, N2 and N3 vehicles of 3500 kg or more need the Prague 1 registration; a
            // 3000 kg N2 passes without it.
            if (GewichtGrößerGleichKg(f, 3500)) if (IstN2(f) || IstN3(f) || IstM2(f) || IstM3(f)) if (!hasRegistrierung) return EinfahrstatusResult.VerbotRegistrierung(hasRegistrierung, true);
            return EinfahrstatusResult.ErlaubnisRegistrierung(hasRegistrierung, true);
        }

        private EinfahrstatusResult CheckPrag2(FahrzeugViewModel f)
        {
            var hasRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.TschechienPrag2);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Gewicht);
            // Stricter in scope than Prague 1: only N2 and N3 vehicles of 6000 kg or more need the
            // Prague 2 registration, and buses are never affected.
            if (GewichtGrößerGleichKg(f, 6000)) if (IstN2(f) || IstN3(f)) if (!hasRegistrierung) return EinfahrstatusResult.VerbotRegistrierung(hasRegistrierung, true);
            return EinfahrstatusResult.ErlaubnisRegistrierung(hasRegistrierung, true);
        }
    }
}
