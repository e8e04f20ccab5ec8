using BrimeVo.ViewModels;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die Activity, die die Auswahl des Zulassungslandes öffnet, erhält das gewählte Land.
    /// </summary>
    public interface IZulassungslandDelegate
    {
        /// <summary>
        /// Receives the chosen country, carried by the selection view model.
        /// </summary>
        void UpdateLandSelection(LandSelectionViewModel viewModel);
    }
}
