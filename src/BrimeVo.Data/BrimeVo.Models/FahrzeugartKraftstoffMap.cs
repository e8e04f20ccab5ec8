/*
 * Link row pairing a Fahrzeugart Id with a Kraftstoff Id.
 */
namespace BrimeVo.Models
{
    public class FahrzeugartKraftstoffMap : DatabaseObject
    {
        public int FahrzeugartId { get; set; }
        public int KraftstoffId { get; set; }
    }
}
