/*
 * Titel of one Zonenstatus in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class ZonenstatusTranslation : DatabaseObject
    {
        public int ZonenstatusId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
