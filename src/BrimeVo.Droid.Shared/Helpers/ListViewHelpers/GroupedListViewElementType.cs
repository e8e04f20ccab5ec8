/*
 * Lists three element kinds, Header, Wert1 and Wert2, numbered 0 to 2.
 */
namespace BrimeVo.Droid.Shared.Helpers
{
    public enum GroupedListViewElementType
    {
        Header = 0,
        Wert1 = 1,
        Wert2 = 2,
    }
}
