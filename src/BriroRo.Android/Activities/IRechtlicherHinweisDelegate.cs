namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die Activity, die die Karte zeigt, zeigt auch den rechtlichen Hinweis zur Karte.
    /// </summary>
    public interface IRechtlicherHinweisDelegate
    {
        /// <summary>
        /// MainActivity implements this and shows the legal notice as a dialog.
        /// </summary>
        void ShowDialogOnMap();
    }
}
