/*
 * Looks up ShopTranslation rows in the system database by shop. It returns either all languages,
 * or the current language's row with the fallback language used when the current one is missing.
 */
using System.Collections.Generic;
using System.Linq;

using BrimeVo.Models;
using BrimeVo.Data.Translation;

namespace BrimeVo.Data {
	public class ShopTranslationRepository : RepositoryBase<BrimeVo.Models.ShopTranslation> {
		public ShopTranslationRepository () : base (SystemDatabase.Instance) { }

		public List<BrimeVo.Models.ShopTranslation> GetByShop (int shopId)
			=> Table.Where (z => z.ShopId == shopId).ToList ();

		public List<BrimeVo.Models.ShopTranslation> GetByShop (BrimeVo.Models.Shop shop)
			=> GetByShop (shop.Id);

		public BrimeVo.Models.ShopTranslation GetByShopAndCurrentLanguage (int shopId) {
			// SingleOrDefault throws if a shop has two rows for one language. A null result
			// triggers the fallback query.
			BrimeVo.Models.ShopTranslation result = Table.Where (z => z.ShopId == shopId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault ();
			if (result == null)
				result = Table.Where (z => z.ShopId == shopId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault ();

			// Null only when neither the current language nor the fallback language has a row.
			return result;
		}

		public BrimeVo.Models.ShopTranslation GetByShopAndCurrentLanguage (BrimeVo.Models.Shop shop)
			=> GetByShopAndCurrentLanguage (shop.Id);
	}
}
