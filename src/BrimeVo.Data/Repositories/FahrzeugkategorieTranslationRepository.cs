/*
 * Reads localized texts for a vehicle category from the system database. It returns either every
 * language's entry or one entry picked by language, and it also offers overloads taking the
 * category entity that forward its Id.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugkategorieTranslationRepository : RepositoryBase<FahrzeugkategorieTranslation>
    {
        public FahrzeugkategorieTranslationRepository() : base(SystemDatabase.Instance)
        {
        }


        /// <summary>
        /// Prefers the current language and falls back to the fallback language. The result is null
        /// when both are missing. More than one row for a category and language makes
        /// SingleOrDefault throw, so that pair must be unique.
        /// </summary>
        public FahrzeugkategorieTranslation GetByFahrzeugkategorieAndCurrentLanguage(int fahrzeugkategorieId)
        {
            var translation = Table
                .Where(z => z.FahrzeugkategorieId == fahrzeugkategorieId &&
                            z.SpracheId == languageManager.Value.CurrentLanguage.Id)
                .SingleOrDefault();

            if (translation == null)
                translation = Table
                    .Where(z => z.FahrzeugkategorieId == fahrzeugkategorieId &&
                                z.SpracheId == LanguageManager.FallbackLanguage.Id)
                    .SingleOrDefault();

            return translation;
        }


        public FahrzeugkategorieTranslation
            GetByFahrzeugkategorieAndCurrentLanguage(Fahrzeugkategorie fahrzeugkategorie)
        {
            return GetByFahrzeugkategorieAndCurrentLanguage(fahrzeugkategorie.Id);
        }


        public List<FahrzeugkategorieTranslation> GetByFahrzeugkategorie(int fahrzeugkategorieId)
        {
            return Table
                .Where(z => z.FahrzeugkategorieId == fahrzeugkategorieId)
                .ToList();
        }


        public List<FahrzeugkategorieTranslation>
            GetByFahrzeugkategorie(Fahrzeugkategorie fahrzeugkategorie)
        {
            return GetByFahrzeugkategorie(fahrzeugkategorie.Id);
        }
    }
}
