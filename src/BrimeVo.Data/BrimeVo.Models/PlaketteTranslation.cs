/*
 * Titel of one Plakette in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class PlaketteTranslation : DatabaseObject
    {
        public int PlaketteId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
