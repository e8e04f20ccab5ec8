/*
 * Titel of one Euronorm in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class EuronormTranslation : DatabaseObject
    {
        public int EuronormId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
