/*
 * Stored row for one Fahrzeug: name and Kennzeichen, optional measurements and Erstzulassung,
 * integer ids of its Fahrzeugart, two Kraftstoff entries, Euronorm and Zulassungsland, timestamps
 * and flags.
 */
using System;

namespace BrimeVo.Models
{
    public class Fahrzeug : DatabaseObject
    {
        public string Name { get; set; }
        public string Kennzeichen { get; set; }
        /// <summary>
        /// Gewicht, CO2, Standgeräusch and Erstzulassung are nullable, so a missing value stays
        /// null rather than zero.
        /// </summary>
        public int? Gewicht { get; set; }
        public int? CO2 { get; set; }
        public int? Standgeräusch { get; set; }
        public DateTime? Erstzulassung { get; set; }
        public int FahrzeugartId { get; set; }
        public int KraftstoffId { get; set; }
        public int Kraftstoff2Id { get; set; }
        public int EuronormId { get; set; }
        public int ZulassungslandId { get; set; }
        public DateTime AddedDate { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public bool NachrüstungPM { get; set; }
        public bool NachrüstungNOx { get; set; }
        public bool IsActive { get; set; }
        public bool IsExample { get; set; }
        public bool LegacyCamper { get; set; }
    }
}
