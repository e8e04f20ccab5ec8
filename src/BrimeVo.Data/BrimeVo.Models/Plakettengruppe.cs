/*
 * Plakettengruppe row holding the Id of its Land.
 */
namespace BrimeVo.Models
{
    public class Plakettengruppe : DatabaseObject
    {
        public int LandId { get; set; }
    }
}
