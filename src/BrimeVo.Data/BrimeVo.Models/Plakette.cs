/*
 * Plakette row holding its Land and Plakettengruppe ids, an IsDefault flag and its Bild.
 */
namespace BrimeVo.Models
{
    public class Plakette : DatabaseObject
    {
        public int LandId { get; set; }
        public int PlakettengruppeId { get; set; }
        public bool IsDefault { get; set; }
        public string Bild { get; set; }
    }
}
