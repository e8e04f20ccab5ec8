/*
 * Titel of one Fahrzeugkategorie in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class FahrzeugkategorieTranslation : DatabaseObject
    {
        public int FahrzeugkategorieId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
