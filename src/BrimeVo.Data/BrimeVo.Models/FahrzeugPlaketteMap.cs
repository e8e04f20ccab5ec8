/*
 * Link row pairing a Fahrzeug Id with a Plakette Id, built empty by the SQLite mapper or filled by
 * the two-argument constructor.
 */
namespace BrimeVo.Models
{
    public class FahrzeugPlaketteMap : DatabaseObject
    {
        public FahrzeugPlaketteMap()
        {
        }

        public FahrzeugPlaketteMap(int fahrzeugId, int plaketteId)
        {
            FahrzeugId = fahrzeugId;
            PlaketteId = plaketteId;
        }

        public int FahrzeugId { get; set; }
        public int PlaketteId { get; set; }
    }
}
