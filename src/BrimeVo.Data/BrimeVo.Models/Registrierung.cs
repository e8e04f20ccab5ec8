/*
 * Registrierung row holding the Id of its Land.
 */
namespace BrimeVo.Models
{
    public class Registrierung : DatabaseObject
    {
        public int LandId { get; set; }
    }
}
