/*
 * Sondereigenschaft row holding only the inherited Id; its titles are in
 * SondereigenschaftTranslation.
 */
namespace BrimeVo.Models
{
    public class Sondereigenschaft : DatabaseObject
    {
    }
}
