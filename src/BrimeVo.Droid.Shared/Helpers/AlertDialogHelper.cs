/*
 * Shows an OK alert whose closing completes a task, so callers can await the user's dismissal.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using BrimeVo.Data.Translation;
using CommonServiceLocator;

namespace BrimeVo.Droid.Shared.Helpers
{
    public static class AlertDialogHelper
    {
        /// <summary>
        /// Zeigt einen Hinweis mit OK; die Aufgabe endet, wenn er geschlossen wird.
        /// </summary>
        public static Task ShowAsync(Context context, string title, string message)
        {
            // Both the OK button and the dismiss event may report one close, so TrySetResult lets
            // the later call pass without throwing.
            var closed = new TaskCompletionSource<bool>();
            // The OK label is looked up under the key statusapp.ok in the registered
            // LanguageManager.
            var okText = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.ok");
            var dialog = new AlertDialog.Builder(context)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(okText, (s, e) => closed.TrySetResult(true))
                .Create();
            // This covers closing without OK, such as pressing back.
            dialog.DismissEvent += (s, e) => closed.TrySetResult(true);
            dialog.Show();
            return closed.Task;
        }
    }
}
