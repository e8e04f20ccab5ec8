/*
 * Outcomes that a vehicle deletion can report to the vehicle list.
 */
namespace BrimeVo.ViewModels
{
    public enum FahrzeugDeleteResult
    {
        Success,
        SuccessLastInSection,
        Reload,
        Replaced
    }
}
