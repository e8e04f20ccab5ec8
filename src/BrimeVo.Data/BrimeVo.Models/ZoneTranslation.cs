/*
 * Titel and Erklärung of one Zone in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class ZoneTranslation : DatabaseObject
    {
        public int ZoneId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
        public string Erklärung { get; set; }
    }
}
