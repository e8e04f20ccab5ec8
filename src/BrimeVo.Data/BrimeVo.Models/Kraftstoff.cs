/*
 * Kraftstoff row holding the name of its Bild.
 */
namespace BrimeVo.Models
{
    public class Kraftstoff : DatabaseObject
    {
        public string Bild { get; set; }
    }
}
