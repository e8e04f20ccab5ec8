/*
 * Reads Sondereigenschaft translations from the system database. It returns all rows for one
 * Sondereigenschaft, or the single row for the current language, falling back to the fallback
 * language's row.
 */
using System.Collections.Generic;
using System.Linq;

using BrimeVo.Models;
using BrimeVo.Data.Translation;

namespace BrimeVo.Data {
	public class SondereigenschaftTranslationRepository : RepositoryBase<BrimeVo.Models.SondereigenschaftTranslation> {
		public SondereigenschaftTranslationRepository () : base (SystemDatabase.Instance) { }

		public List<BrimeVo.Models.SondereigenschaftTranslation> GetBySondereigenschaft (int sondereigenschaftId)
			=> Table.Where (z => z.SondereigenschaftId == sondereigenschaftId).ToList ();

		public List<BrimeVo.Models.SondereigenschaftTranslation> GetBySondereigenschaft (BrimeVo.Models.Sondereigenschaft sondereigenschaft)
			=> GetBySondereigenschaft (sondereigenschaft.Id);

		public BrimeVo.Models.SondereigenschaftTranslation GetBySondereigenschaftAndCurrentLanguage (int sondereigenschaftId) {
			// The current language is read on each call, so a language switch affects the next
			// lookup. More than one match throws.
			BrimeVo.Models.SondereigenschaftTranslation result = Table.Where (z => z.SondereigenschaftId == sondereigenschaftId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault ();
			if (result == null)
				result = Table.Where (z => z.SondereigenschaftId == sondereigenschaftId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault ();

			// Null when neither language has a row. The entity overloads read the Id of their
			// argument directly.
			return result;
		}

		public BrimeVo.Models.SondereigenschaftTranslation GetBySondereigenschaftAndCurrentLanguage (BrimeVo.Models.Sondereigenschaft sondereigenschaft)
			=> GetBySondereigenschaftAndCurrentLanguage (sondereigenschaft.Id);
	}
}
