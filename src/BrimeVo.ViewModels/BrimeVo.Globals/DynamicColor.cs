using System.Drawing;

namespace BrimeVo.Globals
{
    /// <summary>
    /// Eine Farbe für das helle und das dunkle Erscheinungsbild.
    /// </summary>
    public struct DynamicColor
    {
        public Color LightColor { get; }
        public Color DarkColor { get; }

        public DynamicColor(Color lightColor, Color darkColor)
        {
            LightColor = lightColor;
            DarkColor = darkColor;
        }

        /// <summary>
        /// The same color is used for both the light and the dark appearance.
        /// </summary>
        public DynamicColor(Color color) : this(color, color)
        {
        }

        /// <summary>
        /// Dieselbe Farbe, durchscheinend: die Transparenz in Prozent für das helle und das dunkle Erscheinungsbild.
        /// </summary>
        public DynamicColor WithTransparency(int lightTransparency, int darkTransparency)
        {
            // Transparency is in percent, so 0 gives alpha 255 and 100 gives 0. For example, 30
            // gives 255 * 70 / 100 = 178 with integer division. Values outside 0..100 make
            // FromArgb throw.
            return new DynamicColor(Color.FromArgb(255 * (100 - lightTransparency) / 100, LightColor),
                                    Color.FromArgb(255 * (100 - darkTransparency) / 100, DarkColor));
        }
    }
}
