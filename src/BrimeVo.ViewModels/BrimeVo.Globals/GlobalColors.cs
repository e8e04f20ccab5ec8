/*
 * Fixed palette for the Einfahrstatus states. Each DynamicColor pairs a shade for the light and
 * one for the dark appearance, and three plain colours give the text drawn on the Erlaubt, Warnung
 * and Verboten fills.
 */
using System.Drawing;

namespace BrimeVo.Globals
{
    public static class GlobalColors
    {
        /// <summary>
        /// Color.FromArgb with three arguments yields fully opaque colours, so ToAndroidColor
        /// passes alpha 255 for these unless WithTransparency is applied.
        /// </summary>
        public static DynamicColor EinfahrstatusErlaubt { get; } = new DynamicColor(Color.FromArgb(0x2E, 0x9E, 0x45), Color.FromArgb(0x4C, 0xC2, 0x64));
        public static DynamicColor EinfahrstatusWarnung { get; } = new DynamicColor(Color.FromArgb(0xF2, 0x8C, 0x13), Color.FromArgb(0xFF, 0xA7, 0x3D));
        public static DynamicColor EinfahrstatusVerboten { get; } = new DynamicColor(Color.FromArgb(0xD6, 0x28, 0x28), Color.FromArgb(0xF0, 0x50, 0x50));
        public static DynamicColor EinfahrstatusDisabled { get; } = new DynamicColor(Color.FromArgb(0x9E, 0x9E, 0x9E), Color.FromArgb(0x75, 0x75, 0x75));
        public static DynamicColor EinfahrstatusInPlanung { get; } = new DynamicColor(Color.FromArgb(0x1E, 0x6F, 0xD9), Color.FromArgb(0x4A, 0x90, 0xE8));
        public static DynamicColor EinfahrstatusIncomplete { get; } = new DynamicColor(Color.FromArgb(0x60, 0x60, 0x60), Color.FromArgb(0xB0, 0xB0, 0xB0));

        /// <summary>
        /// Foregrounds exist only for Erlaubt, Warnung and Verboten; Warnung takes black text, the
        /// other two white.
        /// </summary>
        public static Color EinfahrstatusErlaubtForeground { get; } = Color.White;
        public static Color EinfahrstatusWarnungForeground { get; } = Color.Black;
        public static Color EinfahrstatusVerbotenForeground { get; } = Color.White;
    }
}
