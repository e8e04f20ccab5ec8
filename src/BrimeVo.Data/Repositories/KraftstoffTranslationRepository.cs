/*
 * Fetches KraftstoffTranslation rows from the SystemDatabase: either all languages for one
 * Kraftstoff, or a single row chosen for the current language with a fallback language behind it.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class KraftstoffTranslationRepository : RepositoryBase<KraftstoffTranslation>
	{
		public KraftstoffTranslationRepository() : base(SystemDatabase.Instance) { }

		public List<KraftstoffTranslation> GetByKraftstoff(int kraftstoffId)
		{
			return Table.Where(z => z.KraftstoffId == kraftstoffId).ToList();
		}

		public List<KraftstoffTranslation> GetByKraftstoff(Kraftstoff kraftstoff)
		{
			return GetByKraftstoff(kraftstoff.Id);
		}

		public KraftstoffTranslation GetByKraftstoffAndCurrentLanguage(int kraftstoffId)
		{
			// The current language is tried first, and LanguageManager.FallbackLanguage is queried
			// only when it has no row, so null comes back just when both are missing; a duplicate
			// row for either language makes SingleOrDefault throw.
			var item = Table.Where(z => z.KraftstoffId == kraftstoffId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault();
			if (item == null)
				item = Table.Where(z => z.KraftstoffId == kraftstoffId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault();
			return item;
		}

		public KraftstoffTranslation GetByKraftstoffAndCurrentLanguage(Kraftstoff kraftstoff)
		{
			return GetByKraftstoffAndCurrentLanguage(kraftstoff.Id);
		}
	}
}
