/*
 * Titel of one Kraftstoff in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class KraftstoffTranslation : DatabaseObject
    {
        public int KraftstoffId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
