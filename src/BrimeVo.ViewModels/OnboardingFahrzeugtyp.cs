/*
 * Whether onboarding sets up a motorised or an unmotorised vehicle.
 */
namespace BrimeVo.ViewModels
{
    public enum OnboardingFahrzeugtyp
    {
        Motorisiert,
        Unmotorisiert
    }
}
