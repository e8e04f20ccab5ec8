namespace BrimeVo.Helpers.StringManipulation
{
    public static class StringExtensions
    {
        /// <summary>
        /// Vereinheitlicht die Zeilenumbrüche (\r\n, \r, \u2028) zu \n.
        /// </summary>
        public static string HarmonizeLineBreaks(this string text)
        {
            // "\r\n" must be replaced before a lone '\r', or it would become two line breaks. Null
            // stays null.
            return text?.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\u2028', '\n');
        }
    }
}
