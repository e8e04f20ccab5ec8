/*
 * Declares the two supported languages and the fallback among them. Each platform subclass
 * supplies the current language and the translated strings, and plural text is formatted from the
 * translated pattern.
 */
using System.Collections.Generic;
using System.Globalization;

namespace BrimeVo.Data.Translation
{
    /// <summary>
    /// Liefert die aktuelle Sprache und die übersetzten Texte; jede Plattform leitet davon ab.
    /// </summary>
    public abstract class LanguageManager
    {
        public static IReadOnlyList<Language> Sprachen { get; } = new List<Language>
        {
            new Language { Id = 1, Sprachkürzel = "de", LocalName = "Deutsch", Culture = new CultureInfo("de-DE") },
            new Language { Id = 2, Sprachkürzel = "en", LocalName = "English", Culture = new CultureInfo("en-GB") }
        };

        /// <summary>
        /// The first list entry, German with Id 1, is the one ZoneTranslationRepository falls back
        /// to.
        /// </summary>
        public static Language FallbackLanguage => Sprachen[0];

        public abstract Language CurrentLanguage { get; }

        public abstract string GetTranslatedString(string key);

        public virtual string GetTranslatedPluralString(string key, int count)
        {
            // The key's text is a format pattern: "{0} Zonen" with count 3 gives "3 Zonen". Count
            // does not choose a plural form here.
            return string.Format(CurrentLanguage.Culture, GetTranslatedString(key), count);
        }
    }
}
