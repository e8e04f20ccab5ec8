/*
 * Finds a Zone's translation for the current language and falls back to the row of the fallback
 * language.
 */
using System.Linq;

using BrimeVo.Models;
using BrimeVo.Data.Translation;

namespace BrimeVo.Data {
	public class ZoneTranslationRepository : RepositoryBase<BrimeVo.Models.ZoneTranslation> {
		public ZoneTranslationRepository () : base (SystemDatabase.Instance) { }

		public BrimeVo.Models.ZoneTranslation GetByZoneAndCurrentLanguage (BrimeVo.Models.Zone zone) {
			// SingleOrDefault throws if the zone has two rows for one language.
			BrimeVo.Models.ZoneTranslation result = Table.Where (z => z.ZoneId == zone.Id && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault ();
			// Example: the current language is English (Id 2) and only a German row (Id 1) exists,
			// so the second query returns the German row. If neither row exists, the result is
			// null.
			if (result == null)
				result = Table.Where (z => z.ZoneId == zone.Id && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault ();

			return result;
		}
	}
}
