/*
 * Titel of one Registrierung in the language whose Id is SpracheId.
 */
namespace BrimeVo.Models
{
    public class RegistrierungTranslation : DatabaseObject
    {
        public int RegistrierungId { get; set; }
        public int SpracheId { get; set; }
        public string Titel { get; set; }
    }
}
