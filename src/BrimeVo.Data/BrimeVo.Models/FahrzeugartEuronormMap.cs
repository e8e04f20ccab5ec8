/*
 * Link row pairing a Fahrzeugart Id with a Euronorm Id.
 */
namespace BrimeVo.Models
{
    public class FahrzeugartEuronormMap : DatabaseObject
    {
        public int FahrzeugartId { get; set; }
        public int EuronormId { get; set; }
    }
}
