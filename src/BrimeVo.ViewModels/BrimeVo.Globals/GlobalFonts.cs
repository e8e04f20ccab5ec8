/*
 * Holds shared font sizes as GlobalFont values whose Size is fixed at construction.
 */
namespace BrimeVo.Globals
{
    public static class GlobalFonts
    {
        /// <summary>Überschriften (h2), Größe in sp.</summary>
        public static GlobalFont Title { get; } = new GlobalFont(20);
    }

    public class GlobalFont
    {
        public double Size { get; }

        public GlobalFont(double size)
        {
            Size = size;
        }
    }
}
