/*
 * Row linking a Shop Id to a SpracheId, with no further columns.
 */
namespace BrimeVo.Models
{
    public class ShopTranslation : DatabaseObject
    {
        public int ShopId { get; set; }
        public int SpracheId { get; set; }
    }
}
