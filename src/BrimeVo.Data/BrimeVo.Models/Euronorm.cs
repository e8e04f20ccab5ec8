/*
 * Euronorm row holding only the inherited Id; its titles are in EuronormTranslation.
 */
namespace BrimeVo.Models
{
    public class Euronorm : DatabaseObject
    {
    }
}
