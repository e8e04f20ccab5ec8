using System.Drawing;
using System.Globalization;
using BrimeVo.Globals;

namespace BrimeVo.Helpers.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Liest eine Farbe "#RGB", "#RRGGBB" oder "#AARRGGBB" (das # ist freigestellt); null, wenn es keine ist.
        /// </summary>
        public static DynamicColor? TryParseHexString(this string hex)
        {
            // A null input passes through the ?. chain and ends in the null return. TrimStart
            // removes every leading #, not just one.
            var digits = hex?.Trim().TrimStart('#');
            if (digits?.Length == 3)
                digits = string.Concat(digits[0], digits[0], digits[1], digits[1], digits[2], digits[2]);
            if (digits?.Length == 6)
                digits = "FF" + digits;
            if (digits?.Length != 8 || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                return null;
            // unchecked keeps the bit pattern, so values above 7FFFFFFF become negative ints that
            // FromArgb reads the same way. Both appearances get this one color.
            return new DynamicColor(Color.FromArgb(unchecked((int)argb)));
        }
    }
}
