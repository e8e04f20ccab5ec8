/*
 * Exception that carries the vehicle and the set of Fahrzeugeigenschaft flags it lacks, so callers
 * can report exactly which data must be filled in.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class FahrzeugRequirementException : Exception
    {
        public Fahrzeugeigenschaft FehlendeEigenschaften { get; }

        public FahrzeugViewModel Fahrzeug { get; }

        public FahrzeugRequirementException(string message, FahrzeugViewModel fahrzeug, Fahrzeugeigenschaft fehlendeEigenschaften)
            : base(message)
        {
            Fahrzeug = fahrzeug;
            FehlendeEigenschaften = fehlendeEigenschaften;
        }

        /// <summary>
        /// Builds a German message from the vehicle's Name and the flags' ToString text, so
        /// fahrzeug must not be null here.
        /// </summary>
        public FahrzeugRequirementException(FahrzeugViewModel fahrzeug, Fahrzeugeigenschaft fehlendeEigenschaften)
            : this($"Dem Fahrzeug {fahrzeug.Name} fehlen folgende Eigenschaften: {fehlendeEigenschaften}.", fahrzeug, fehlendeEigenschaften)
        {
        }
    }
}
