/*
 * Link row pairing a Fahrzeug Id with a Zone Id; the parameterless constructor lets the SQLite
 * mapper create instances.
 */
namespace BrimeVo.Models
{
    public class FahrzeugAusnahmeMap : DatabaseObject
    {
        public FahrzeugAusnahmeMap()
        {
        }

        public FahrzeugAusnahmeMap(int fahrzeugId, int zoneId)
        {
            FahrzeugId = fahrzeugId;
            ZoneId = zoneId;
        }

        public int FahrzeugId { get; set; }
        public int ZoneId { get; set; }
    }
}
