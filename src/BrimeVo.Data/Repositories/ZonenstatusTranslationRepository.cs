/*
 * Reads zone status translations from the system database. It returns either all languages for one
 * status, or the current language's row with the fallback language's row used when the current one
 * is missing.
 */
using System.Collections.Generic;
using System.Linq;

using BrimeVo.Models;
using BrimeVo.Data.Translation;

namespace BrimeVo.Data {
	public class ZonenstatusTranslationRepository : RepositoryBase<BrimeVo.Models.ZonenstatusTranslation> {
		public ZonenstatusTranslationRepository () : base (SystemDatabase.Instance) { }

		public BrimeVo.Models.ZonenstatusTranslation GetByZonenstatusAndCurrentLanguage (int zonenstatusId) {
			// Uses the current language at call time. SingleOrDefault throws if one status has two
			// rows in the same language.
			BrimeVo.Models.ZonenstatusTranslation result = Table.Where (z => z.ZonenstatusId == zonenstatusId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault ();
			if (result == null)
				result = Table.Where (z => z.ZonenstatusId == zonenstatusId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault ();

			// Null only when both the current language and the fallback language lack a row.
			return result;
		}

		public BrimeVo.Models.ZonenstatusTranslation GetByZonenstatusAndCurrentLanguage (BrimeVo.Models.Zonenstatus zonenstatus)
			=> GetByZonenstatusAndCurrentLanguage (zonenstatus.Id);

		public List<BrimeVo.Models.ZonenstatusTranslation> GetByZonenstatus (int zonenstatusId)
			=> Table.Where (z => z.ZonenstatusId == zonenstatusId).ToList ();

		public List<BrimeVo.Models.ZonenstatusTranslation> GetByZonenstatus (BrimeVo.Models.Zonenstatus zonenstatus)
			=> GetByZonenstatus (zonenstatus.Id);
	}
}
