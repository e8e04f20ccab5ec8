/*
 * Looks up localized texts for an emission standard (Euronorm) in the system database, with the
 * fallback language standing in when the current language has no entry.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class EuronormTranslationRepository : RepositoryBase<EuronormTranslation>
    {
        public EuronormTranslationRepository() : base(SystemDatabase.Instance)
        {
        }


        public List<EuronormTranslation> GetByEuronorm(int euronormId)
        {
            return Table
                .Where(z => z.EuronormId == euronormId)
                .ToList();
        }


        public List<EuronormTranslation> GetByEuronorm(Euronorm euronorm)
        {
            return GetByEuronorm(euronorm.Id);
        }


        /// <summary>
        /// Tries the current language first, then the fallback language, and returns null if
        /// neither has a row. SingleOrDefault throws if there are two rows for the same Euronorm
        /// and language, so each such pair must be unique.
        /// </summary>
        public EuronormTranslation GetByEuronormAndCurrentLanguage(int euronormId)
        {
            var translation = Table
                .Where(z => z.EuronormId == euronormId &&
                            z.SpracheId == languageManager.Value.CurrentLanguage.Id)
                .SingleOrDefault();

            if (translation == null)
                translation = Table
                    .Where(z => z.EuronormId == euronormId &&
                                z.SpracheId == LanguageManager.FallbackLanguage.Id)
                    .SingleOrDefault();

            return translation;
        }


        public EuronormTranslation GetByEuronormAndCurrentLanguage(Euronorm euronorm)
        {
            return GetByEuronormAndCurrentLanguage(euronorm.Id);
        }
    }
}
