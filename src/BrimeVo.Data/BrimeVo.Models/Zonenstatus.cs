/*
 * Zonenstatus row holding only the inherited Id; its titles are in ZonenstatusTranslation.
 */
namespace BrimeVo.Models
{
    public class Zonenstatus : DatabaseObject
    {
    }
}
