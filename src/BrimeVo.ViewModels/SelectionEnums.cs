/*
 * Availability of a Fahrzeugart, where Available has the same value as Allowed, and the layouts of
 * vehicle details.
 */
namespace BrimeVo.ViewModels
{
    public enum FahrzeugartAvailability
    {
        Allowed,
        Available = Allowed,
        NeedsSubscription,
        NeedsDifferentContract
    }

    public enum FahrzeugDetailType
    {
        Standard,
        Image,
        TwoImages
    }
}
