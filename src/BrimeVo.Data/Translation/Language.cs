using System.Globalization;

namespace BrimeVo.Data.Translation
{
    /// <summary>
    /// Eine Sprache der App; die Id ist die Typo3-Sprach-Id der Übersetzungstabellen.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Compared against SpracheId in the translation tables.
        /// </summary>
        public int Id { get; set; }
        public string Sprachkürzel { get; set; }
        public string LocalName { get; set; }
        /// <summary>
        /// Used to format plural strings.
        /// </summary>
        public CultureInfo Culture { get; set; }
    }
}
