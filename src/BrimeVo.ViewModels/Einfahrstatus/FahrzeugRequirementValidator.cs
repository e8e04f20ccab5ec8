/*
 * Checks whether a vehicle has values for a requested set of Fahrzeugeigenschaft flags. GetMissing
 * walks every enum member and, for each requested one, runs its rule from the static table,
 * collecting the flags whose rule fails. Assure reports that set through an out parameter, while
 * AssureOrFail throws FahrzeugRequirementException instead. The validator holds only the vehicle
 * it was built with.
 */
using System;
using System.Collections.Generic;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    internal class FahrzeugRequirementValidator
    {
        private readonly FahrzeugViewModel fahrzeug;

        public FahrzeugRequirementValidator(FahrzeugViewModel fahrzeug)
        {
            this.fahrzeug = fahrzeug;
        }

        /// <summary>
        /// Throws when anything requested is missing; for example, Euronorm | Kennzeichen on a
        /// vehicle with EuronormId 3 and an empty Kennzeichen throws with Kennzeichen alone as the
        /// missing set.
        /// </summary>
        public void AssureOrFail(Fahrzeugeigenschaft eigenschaften)
        {
            var fehlend = GetMissing(eigenschaften);

            if (fehlend != (Fahrzeugeigenschaft)0)
            {
                throw new FahrzeugRequirementException(fahrzeug, fehlend);
            }
        }

        /// <summary>
        /// Returns true only when nothing is missing, and in that case the out value is the empty
        /// flag set 0.
        /// </summary>
        public bool Assure(Fahrzeugeigenschaft eigenschaften, out Fahrzeugeigenschaft fehlendeEigenschaften)
        {
            fehlendeEigenschaften = GetMissing(eigenschaften);

            return fehlendeEigenschaften == (Fahrzeugeigenschaft)0;
        }

        private Fahrzeugeigenschaft GetMissing(Fahrzeugeigenschaft eigenschaften)
        {
            var fehlend = (Fahrzeugeigenschaft)0;

            foreach (Fahrzeugeigenschaft f in Enum.GetValues(typeof(Fahrzeugeigenschaft)))
            {
                try
                {
                    if (eigenschaften.HasFlag(f))
                    {
                        var eigenschaftenPrüfer = eigenschaftenPrüferDict[f];

                        // A null rule counts as missing rather than as passing.
                        if (!(eigenschaftenPrüfer?.Invoke(fahrzeug) ?? false))
                        {
                            fehlend |= f;
                        }
                    }
                }
                catch (KeyNotFoundException e)
                {
                    // A requested flag with no entry in the table is a setup error, reported as
                    // InvalidOperationException rather than as a missing property.
                    throw new InvalidOperationException($"{nameof(FahrzeugRequirementValidator)} kann unbekannte Eigenschaft {f} nicht prüfen, da keine Validierungsregel bereitgestellt wurde.", e);
                }
            }

            return fehlend;
        }

        /// <summary>
        /// The rules treat an id of 0, a null value, or a null or empty plate as absent; every
        /// instance shares this single table.
        /// </summary>
        private static readonly Dictionary<Fahrzeugeigenschaft, Func<FahrzeugViewModel, bool>> eigenschaftenPrüferDict = new Dictionary<Fahrzeugeigenschaft, Func<FahrzeugViewModel, bool>>
        {
            {Fahrzeugeigenschaft.Fahrzeugart, f => f.FahrzeugartId != 0},
            {Fahrzeugeigenschaft.Kraftstoff, f => f.KraftstoffId != 0 },
            {Fahrzeugeigenschaft.Euronorm, f => f.EuronormId != 0 },
            {Fahrzeugeigenschaft.Erstzulassung, f => f.Erstzulassung != null },
            {Fahrzeugeigenschaft.Gewicht, f => f.Gewicht != null },
            {Fahrzeugeigenschaft.CO2, f => f.CO2 != null },
            {Fahrzeugeigenschaft.Zulassungsland, f => f.ZulassungslandId != 0 },
            {Fahrzeugeigenschaft.Kennzeichen, f => !String.IsNullOrEmpty(f.Kennzeichen) },
            {Fahrzeugeigenschaft.Standgeräusch, f => f.Standgeräusch != null },
        };
    }
}
