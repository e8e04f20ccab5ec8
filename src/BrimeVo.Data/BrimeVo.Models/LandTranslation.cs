/*
 * Titel of one Land in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class LandTranslation : DatabaseObject
    {
        public int LandId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
