/*
 * Land row holding TitelLocal and the name of its Bild.
 */
namespace BrimeVo.Models
{
    public class Land : DatabaseObject
    {
        public string TitelLocal { get; set; }
        public string Bild { get; set; }
    }
}
