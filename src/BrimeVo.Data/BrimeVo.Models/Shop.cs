/*
 * Shop row holding only the inherited Id; ShopTranslation rows refer to it.
 */
namespace BrimeVo.Models
{
    public class Shop : DatabaseObject
    {
    }
}
