/*
 * Gives items an integer Id; the edit screen's selection dialogs require it.
 */
namespace BrimeVo.Helpers
{
    public interface IIdentifiable
    {
        int Id { get; }
    }
}
