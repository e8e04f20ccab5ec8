/*
 * Zonenvorwarnung row keeping its Typo3Id apart from the local Id, with its Zone, Zonenvorwarnart
 * and Timestamp.
 */
using System;

namespace BrimeVo.Models
{
    public class Zonenvorwarnung : DatabaseObject
    {
        public int Typo3Id { get; set; }
        public int ZoneId { get; set; }
        public int ZonenvorwarnartId { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
