/*
 * Titel of one Plakettengruppe in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class PlakettengruppeTranslation : DatabaseObject
    {
        public int PlakettengruppeId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
