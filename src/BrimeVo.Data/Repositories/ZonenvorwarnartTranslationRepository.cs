/*
 * Reads Zonenvorwarnart translations from the system database. It returns all rows for one
 * Zonenvorwarnart, or the current language's row with a fallback to the fallback language.
 */
using System.Collections.Generic;
using System.Linq;

using BrimeVo.Models;
using BrimeVo.Data.Translation;

namespace BrimeVo.Data {
	public class ZonenvorwarnartTranslationRepository : RepositoryBase<BrimeVo.Models.ZonenvorwarnartTranslation> {
		public ZonenvorwarnartTranslationRepository () : base (SystemDatabase.Instance) { }

		public BrimeVo.Models.ZonenvorwarnartTranslation GetByZonenvorwarnartAndCurrentLanguage (int zonenvorwarnartId) {
			// SingleOrDefault throws if one Zonenvorwarnart has two rows in a language. A null
			// result leads to the fallback query.
			BrimeVo.Models.ZonenvorwarnartTranslation result = Table.Where (z => z.ZonenvorwarnartId == zonenvorwarnartId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault ();
			if (result == null)
				result = Table.Where (z => z.ZonenvorwarnartId == zonenvorwarnartId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault ();

			return result;
		}

		public BrimeVo.Models.ZonenvorwarnartTranslation GetByZonenvorwarnartAndCurrentLanguage (BrimeVo.Models.Zonenvorwarnart zonenvorwarnart) {
			// A null Zonenvorwarnart gives a null translation instead of an exception, unlike the
			// list overload below.
			if (zonenvorwarnart == null)
				return null;

			return GetByZonenvorwarnartAndCurrentLanguage (zonenvorwarnart.Id);
		}

		public List<BrimeVo.Models.ZonenvorwarnartTranslation> GetByZonenvorwarnart (int zonenvorwarnartId)
			=> Table.Where (z => z.ZonenvorwarnartId == zonenvorwarnartId).ToList ();

		public List<BrimeVo.Models.ZonenvorwarnartTranslation> GetByZonenvorwarnart (BrimeVo.Models.Zonenvorwarnart zonenvorwarnart)
			=> GetByZonenvorwarnart (zonenvorwarnart.Id);
	}
}
