/*
 * Defines string keys as shared constants, so code that writes a value and code that reads it use
 * one name instead of repeating literals. Each value equals its constant's name, except
 * EuronormId.
 */
namespace BrimeVo.Droid.Shared.Helpers
{
    public static class IntentManager
    {
        public const string FahrzeugId = "FahrzeugId";
        public const string ZoneId = "ZoneId";
        public const string LandId = "LandId";
        public const string ViewModel = "ViewModel";
        public const string PlaketteId = "PlaketteId";
        public const string PlakettengruppeId = "PlakettengruppeId";
        public const string FahrzeugartId = "FahrzeugartId";
        public const string KraftstoffId = "KraftstoffId";
        public const string Datum = "Datum";
        /// <summary>
        /// The stored key is "Euronorm" without the Id suffix, so a literal built from the constant
        /// name would not match.
        /// </summary>
        public const string EuronormId = "Euronorm";
        public const string Fahrzeugeigenschaft = "Fahrzeugeigenschaft";
        public const string OnboardingFahrzeugtyp = "OnboardingFahrzeugtyp";
        public const string OnboardingFahrzeugart = "OnboardingFahrzeugart";
        public const string OnboardingKraftstoff = "OnboardingKraftstoff";
        public const string OnboardingPlaketten = "OnboardingPlaketten";
        public const string OnboardingFahrzeugname = "OnboardingFahrzeugname";
        public const string Ausnahmen = "Ausnahmen";
        public const string Sondereigenschaften = "Sondereigenschaften";
        public const string Plaketten = "Plaketten";
        public const string Registrierungen = "Registrierungen";
        public const string Kraftstoffe = "Kraftstoffe";
        public const string Euronormen = "Euronormen";
        /// <summary>
        /// These key values contain the non-ASCII letter ü, so any code that reads them must use
        /// the exact same characters.
        /// </summary>
        public const string NachrüstungPM = "NachrüstungPM";
        public const string NachrüstungNOx = "NachrüstungNOx";
        public const string ZulassungslandId = "ZulassungslandId";
        public const string FehlendeFahrzeugeigenschaften = "FehlendeFahrzeugeigenschaften";
        public const string Subscription = "Subscription";
    }
}
