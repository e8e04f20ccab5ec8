/*
 * The three titles of one Zonenvorwarnart, in present, past and future wording, for the language
 * whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class ZonenvorwarnartTranslation : DatabaseObject
    {
        public int ZonenvorwarnartId { get; set; }
        public int SpracheId { get; set; }
        public string TitelGegenwart { get; set; }
        public string TitelVergangenheit { get; set; }
        public string TitelZukunft { get; set; }
    }
}
