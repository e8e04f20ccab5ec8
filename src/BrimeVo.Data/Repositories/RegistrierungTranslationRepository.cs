/*
 * Loads RegistrierungTranslation rows from the SystemDatabase: either every language for one
 * Registrierung, or the single row for the current language with a fallback language.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class RegistrierungTranslationRepository : RepositoryBase<RegistrierungTranslation>
	{
		public RegistrierungTranslationRepository() : base(SystemDatabase.Instance) { }

		public List<RegistrierungTranslation> GetByRegistrierung(int registrierungId)
		{
			return Table.Where(z => z.RegistrierungId == registrierungId).ToList();
		}

		public List<RegistrierungTranslation> GetByRegistrierung(Registrierung registrierung)
		{
			return GetByRegistrierung(registrierung.Id);
		}

		public RegistrierungTranslation GetByRegistrierungAndCurrentLanguage(int registrierungId)
		{
			// The fallback query runs only when the current language has no row; the result is
			// null when both are missing, and SingleOrDefault throws when a language has two rows.
			var item = Table.Where(z => z.RegistrierungId == registrierungId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault();
			if (item == null)
				item = Table.Where(z => z.RegistrierungId == registrierungId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault();
			return item;
		}

		public RegistrierungTranslation GetByRegistrierungAndCurrentLanguage(Registrierung registrierung)
		{
			return GetByRegistrierungAndCurrentLanguage(registrierung.Id);
		}
	}
}
