/*
 * ZonenmeldungZeitlich row keeping its Typo3Id apart from the local Id. It also holds Zone,
 * Plakette, Zonenstatus and Fahrzeugart ids, a Timestamp and the HebtZonenmeldungAuf flag.
 */
using System;

namespace BrimeVo.Models
{
    public class ZonenmeldungZeitlich : DatabaseObject
    {
        public int Typo3Id { get; set; }
        public int ZoneId { get; set; }
        public int PlaketteId { get; set; }
        public int ZonenstatusId { get; set; }
        public int FahrzeugartId { get; set; }
        public DateTime Timestamp { get; set; }
        public bool HebtZonenmeldungAuf { get; set; }
    }
}
