/*
 * Loads PlakettengruppeTranslation rows from the SystemDatabase: either all rows of a group, or
 * the one matching the current language with a fallback to LanguageManager.FallbackLanguage.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class PlakettengruppeTranslationRepository : RepositoryBase<PlakettengruppeTranslation>
	{
		public PlakettengruppeTranslationRepository() : base(SystemDatabase.Instance) { }

		public List<PlakettengruppeTranslation> GetByPlakettengruppe(int plakettengruppeId)
		{
			return Table.Where(z => z.PlakettengruppeId == plakettengruppeId).ToList();
		}

		public List<PlakettengruppeTranslation> GetByPlakettengruppe(Plakettengruppe plakettengruppe)
		{
			return GetByPlakettengruppe(plakettengruppe.Id);
		}

		public PlakettengruppeTranslation GetByPlakettengruppeAndCurrentLanguage(int plakettengruppeId)
		{
			// A second query runs only when the current language yields nothing; the result is
			// null if the fallback row is missing too, and duplicate rows for one language make
			// SingleOrDefault throw.
			var item = Table.Where(z => z.PlakettengruppeId == plakettengruppeId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault();
			if (item == null)
				item = Table.Where(z => z.PlakettengruppeId == plakettengruppeId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault();
			return item;
		}

		public PlakettengruppeTranslation GetByPlakettengruppeAndCurrentLanguage(Plakettengruppe plakettengruppe)
		{
			return GetByPlakettengruppeAndCurrentLanguage(plakettengruppe.Id);
		}
	}
}
