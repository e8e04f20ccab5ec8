/*
 * Bridges shared colours to Android: it converts a DynamicColor to an Android colour and tints
 * shape drawables.
 */
using Android.Graphics.Drawables;
using BrimeVo.Globals;

namespace BrimeVo.Droid.Shared.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Only the light variant's red, green, blue and alpha are used, so DarkColor never reaches
        /// Android through this method.
        /// </summary>
        public static Android.Graphics.Color ToAndroidColor(this DynamicColor color)
        {
            return new Android.Graphics.Color(color.LightColor.R, color.LightColor.G, color.LightColor.B, color.LightColor.A);
        }

        /// <summary>
        /// Färbt eine Form (z. B. den Statuskreis) ein.
        /// </summary>
        public static void SetColor(this Drawable drawable, Android.Graphics.Color color)
        {
            (drawable as GradientDrawable)?.SetColor(color);
        }
    }
}
