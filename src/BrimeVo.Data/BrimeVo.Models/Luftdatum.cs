using System;

namespace BrimeVo.Models
{
    /// <summary>
    /// Ein Messwert der Luftqualität einer Zone, wie ihn der Luftdaten-Server liefert (wird nicht gespeichert).
    /// </summary>
    public class Luftdatum
    {
        /// <summary>
        /// Does not derive from DatabaseObject, so it has no Id and no table of its own.
        /// </summary>
        public string Titel { get; set; }
        public string Kurztitel { get; set; }
        public string Einheit { get; set; }
        public decimal Wert { get; set; }
        public string Copyright { get; set; }
        public DateTime Timestamp { get; set; }
        public int Status { get; set; }
    }
}
