using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public enum Einfahrstatus
    {
        /// <summary>Noch nicht bestimmt.</summary>
        Unbekannt = 0,
        Erlaubt,
        Verboten,
        Warnung,
        FehlendeFahrzeugeigenschaften,
        NichtVerfügbar
    }

    /// <summary>
    /// Eigenschaften eines Fahrzeugs, die eine Regel verlangen kann.
    /// </summary>
    [Flags]
    public enum Fahrzeugeigenschaft
    {
        /// <summary>
        /// The values are powers of two, so several can be combined with | in one call. Example:
        /// Kraftstoff | Euronorm = 6.
        /// </summary>
        Fahrzeugart = 1,
        Kraftstoff = 2,
        Euronorm = 4,
        Erstzulassung = 8,
        Gewicht = 16,
        CO2 = 32,
        Standgeräusch = 64,
        Zulassungsland = 128,
        Kennzeichen = 256
    }

    /// <summary>
    /// Was eine Zone zur Einfahrt verlangt.
    /// </summary>
    public enum PlaketteRegistrierung
    {
        Keine = 0,
        Plakette,
        Registrierung
    }
}
