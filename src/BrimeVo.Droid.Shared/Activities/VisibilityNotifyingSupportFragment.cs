using AndroidX.Fragment.App;

namespace BrimeVo.Droid.Shared.Activities
{
    /// <summary>
    /// Fragment, das jedes Mal, wenn es dem Benutzer gezeigt wird, WillShow aufruft (nach OnCreateView).
    /// </summary>
    public abstract class VisibilityNotifyingSupportFragment : Fragment
    {
        /// <summary>
        /// Called on every resume, so implementations must cope with repeated calls for the same
        /// view.
        /// </summary>
        protected abstract void WillShow();

        public override void OnResume()
        {
            base.OnResume();
            WillShow();
        }
    }
}
