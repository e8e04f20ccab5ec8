/*
 * Reads localized texts for a vehicle type (Fahrzeugart) from the system database, either all
 * languages for one type or the single best text. For the single text, the current language is
 * tried first and the fallback language second.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugartTranslationRepository : RepositoryBase<FahrzeugartTranslation>
    {
        public FahrzeugartTranslationRepository() : base(SystemDatabase.Instance)
        {
        }


        /// <summary>
        /// Returns null only when neither the current nor the fallback language has a row. A
        /// duplicate row for the same type and language makes SingleOrDefault throw instead of
        /// picking one.
        /// </summary>
        public FahrzeugartTranslation GetByFahrzeugartAndCurrentLanguage(int fahrzeugartId)
        {
            var translation = Table
                .Where(z => z.FahrzeugartId == fahrzeugartId &&
                            z.SpracheId == languageManager.Value.CurrentLanguage.Id)
                .SingleOrDefault();

            if (translation == null)
                translation = Table
                    .Where(z => z.FahrzeugartId == fahrzeugartId &&
                                z.SpracheId == LanguageManager.FallbackLanguage.Id)
                    .SingleOrDefault();

            return translation;
        }


        public FahrzeugartTranslation
            GetByFahrzeugartAndCurrentLanguage(Fahrzeugart fahrzeugart)
        {
            return GetByFahrzeugartAndCurrentLanguage(fahrzeugart.Id);
        }


        public List<FahrzeugartTranslation> GetByFahrzeugart(int fahrzeugartId)
        {
            return Table
                .Where(z => z.FahrzeugartId == fahrzeugartId)
                .ToList();
        }


        public List<FahrzeugartTranslation> GetByFahrzeugart(Fahrzeugart fahrzeugart)
        {
            return GetByFahrzeugart(fahrzeugart.Id);
        }
    }
}
