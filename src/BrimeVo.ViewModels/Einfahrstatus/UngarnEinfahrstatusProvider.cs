/*
 * Decides entry to Budapest. It requires the vehicle type, lets emergency and refuse vehicles in
 * under special rights, and forbids N2 and N3 trucks above 3500 kg unless the vehicle holds the
 * Budapest registration. Each returned result states whether that registration is held and gets a
 * fresh shop view model attached.
 */
using System;
using System.Linq;
using BrimeVo.Data;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    /// <summary>
    /// Budapest: Lkw (N2, N3) über 3,5 t brauchen für die Einfahrt die Budapester Einfahrgenehmigung (Registrierung).
    /// Einsatzfahrzeuge und Müllabfuhr sind ausgenommen.
    /// </summary>
    public class UngarnEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            var e = CheckBudapest(fahrzeug);
            e.Shop = new ShopViewModel();
            return e;
        }

        private EinfahrstatusResult CheckBudapest(FahrzeugViewModel f)
        {
            // The registration is matched by the Budapest id from the repository.
            var hasRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.UngarnBudapest);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);
            if (IstPolizei(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstMüllwagen(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(hasRegistrierung);

            if (IstN2(f) || IstN3(f))
            {
                // Weight is demanded only once the vehicle is N2 or N3, so other vehicle types
                // need no weight.
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Gewicht);
                if (GewichtGrößerAlsKg(f, 3500) && !hasRegistrierung)
                    return EinfahrstatusResult.VerbotRegistrierung(hasRegistrierung, true);
            }

            return EinfahrstatusResult.ErlaubnisRegistrierung(hasRegistrierung, true);
        }
    }
}
