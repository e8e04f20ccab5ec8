/*
 * Selects LandTranslation rows from the SystemDatabase for a Land: all of them, the one in the
 * current language with a fallback, or the German one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data.Translation;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class LandTranslationRepository : RepositoryBase<LandTranslation>
	{
		public LandTranslationRepository() : base(SystemDatabase.Instance) { }

		public LandTranslation GetByLandAndCurrentLanguage(int landId)
		{
			// Falls back to LanguageManager.FallbackLanguage only when the current language has no
			// row; the result is null if neither language has one.
			var item = Table.Where(z => z.LandId == landId && z.SpracheId == languageManager.Value.CurrentLanguage.Id).SingleOrDefault();
			if (item == null)
				item = Table.Where(z => z.LandId == landId && z.SpracheId == LanguageManager.FallbackLanguage.Id).SingleOrDefault();
			return item;
		}

		public LandTranslation GetByLandAndCurrentLanguage(Land land)
		{
			return GetByLandAndCurrentLanguage(land.Id);
		}

		public LandTranslation GetByLandGerman(int landId)
		{
			// The German language is identified by the LocalName "Deutsch", and Single throws
			// unless exactly one Sprache has it; no fallback applies here, so a Land without a
			// German row yields null.
			var deutschId = LanguageManager.Sprachen.Where(s => s.LocalName == "Deutsch").Single().Id;
			return Table.Where(z => z.LandId == landId && z.SpracheId == deutschId).SingleOrDefault();
		}

		public LandTranslation GetByLandGerman(Land land)
		{
			return GetByLandGerman(land.Id);
		}

		public List<LandTranslation> GetByLand(int landId)
		{
			return Table.Where(z => z.LandId == landId).ToList();
		}

		public List<LandTranslation> GetByLand(Land land)
		{
			return GetByLand(land.Id);
		}
	}
}
