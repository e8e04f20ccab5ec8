/*
 * Link row pairing a Zone Id with a Plakette Id.
 */
namespace BrimeVo.Models
{
    public class ZonePlaketteMap : DatabaseObject
    {
        public int ZoneId { get; set; }
        public int PlaketteId { get; set; }
    }
}
