/*
 * Link row pairing a Fahrzeug Id with a Sondereigenschaft Id, so a Fahrzeug with several
 * Sondereigenschaft links needs one row per link.
 */
namespace BrimeVo.Models
{
    public class FahrzeugSondereigenschaftMap : DatabaseObject
    {
        public FahrzeugSondereigenschaftMap()
        {
        }

        public FahrzeugSondereigenschaftMap(int fahrzeugId, int sondereigenschaftId)
        {
            FahrzeugId = fahrzeugId;
            SondereigenschaftId = sondereigenschaftId;
        }

        public int FahrzeugId { get; set; }
        public int SondereigenschaftId { get; set; }
    }
}
