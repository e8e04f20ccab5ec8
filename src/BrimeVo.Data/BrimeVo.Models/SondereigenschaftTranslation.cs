/*
 * Titel of one Sondereigenschaft in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class SondereigenschaftTranslation : DatabaseObject
    {
        public int SondereigenschaftId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
