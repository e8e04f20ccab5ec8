/*
 * Selects PlaketteTranslation rows from the SystemDatabase for one Plakette: every row, the row in
 * the current language with a fallback, or the German row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class PlaketteTranslationRepository : RepositoryBase<PlaketteTranslation>
	{
		public PlaketteTranslationRepository() : base(SystemDatabase.Instance) { }

		public PlaketteTranslation GetByPlaketteAndCurrentLanguage(int plaketteId)
		{
			// The fallback language is read only when the current language has no row, so a
			// current-language row always wins; the result is null only if both are absent.
			var item = Table.Where(z => z.PlaketteId == plaketteId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault();
			if (item == null)
				item = Table.Where(z => z.PlaketteId == plaketteId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault();
			return item;
		}

		public PlaketteTranslation GetByPlaketteAndCurrentLanguage(Plakette plakette)
		{
			return GetByPlaketteAndCurrentLanguage(plakette.Id);
		}

		public PlaketteTranslation GetByPlaketteGerman(int plaketteId)
		{
			// German is found by LocalName "Deutsch" among LanguageManager.Sprachen, and Single
			// throws unless exactly one language matches; without a German row the result is null.
			var deutschId = LanguageManager.Sprachen.Where(s => s.LocalName == "Deutsch").Single().Id;
			return Table.Where(z => z.PlaketteId == plaketteId && z.SpracheId == deutschId).SingleOrDefault();
		}

		public PlaketteTranslation GetByPlaketteGerman(Plakette plakette)
		{
			return GetByPlaketteGerman(plakette.Id);
		}

		public List<PlaketteTranslation> GetByPlakette(int plaketteId)
		{
			return Table.Where(z => z.PlaketteId == plaketteId).ToList();
		}

		public List<PlaketteTranslation> GetByPlakette(Plakette plakette)
		{
			return GetByPlakette(plakette.Id);
		}
	}
}
