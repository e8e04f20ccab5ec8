using System.IO;
using Android.Widget;

namespace BrimeVo.Droid.Shared.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// Zeigt das Bild (der Name einer Drawable-Ressource, ggf. mit Dateiendung) in der Ansicht.
        /// </summary>
        public static void LoadFromFileIntoView(string fileName, ImageView imageView)
        {
            // Resource names have no extension, so it is dropped; e.g. "logo.png" looks up
            // drawable "logo".
            var name = Path.GetFileNameWithoutExtension(fileName ?? string.Empty);
            var id = imageView.Context.Resources.GetIdentifier(name, "drawable", imageView.Context.PackageName);
            // GetIdentifier returns 0 for an unknown name; the view is then left unchanged.
            if (id != 0)
                imageView.SetImageResource(id);
        }
    }
}
