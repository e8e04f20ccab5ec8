/*
 * Titel and Fahrzeugklasse text of one Fahrzeugart in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class FahrzeugartTranslation : DatabaseObject
    {
        public int FahrzeugartId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
        public string Fahrzeugklasse { get; set; }
    }
}
