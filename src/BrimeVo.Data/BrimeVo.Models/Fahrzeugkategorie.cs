/*
 * Fahrzeugkategorie row holding only the inherited Id; its titles are in
 * FahrzeugkategorieTranslation.
 */
namespace BrimeVo.Models
{
    public class Fahrzeugkategorie : DatabaseObject
    {
    }
}
