/*
 * Fahrzeugart row holding a KategorieId and the name of its Bild.
 */
namespace BrimeVo.Models
{
    public class Fahrzeugart : DatabaseObject
    {
        public int KategorieId { get; set; }
        public string Bild { get; set; }
    }
}
