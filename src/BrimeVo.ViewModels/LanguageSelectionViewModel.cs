/*
 * Backs the language picker: it lists the available languages sorted by LocalName and preselects
 * the stored one. A stored LanguageId of 0 maps to a null selection, and a null selection maps
 * back to 0. Confirming writes the chosen id to SettingsManager only when it differs from the
 * stored value.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
    public class LanguageSelectionViewModel
    {
		LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public List<Language> Sprachen { get; }

		public string Systemsprache => languageManager.GetTranslatedString("statusapp.systemsprache");

		public Language GewählteSprache { get; set; }

		public string PageTitle => languageManager.GetTranslatedString("statusapp.sprachewaehlen");

		public string ConfirmText => languageManager.GetTranslatedString("statusapp.sprachewaehlen.bestaetigen");

		public string DoneText => languageManager.GetTranslatedString("statusapp.fertig");

		public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");

		public string OkText => languageManager.GetTranslatedString("statusapp.ok");

		public LanguageSelectionViewModel()
		{
			Sprachen = LanguageManager.Sprachen.OrderBy(l => l.LocalName).ToList();

			int aktuelleSpracheId = SettingsManager.LanguageId;

			// A stored id that is missing from Sprachen also yields null. GewählteSpracheGeändert
			// then reads that null as 0 and reports a change.
			GewählteSprache = (aktuelleSpracheId == 0) ? null : Sprachen.SingleOrDefault(l => l.Id == aktuelleSpracheId);
		}

		public bool GewählteSpracheGeändert()
		{
			int aktuelleSpracheId = SettingsManager.LanguageId;
			int gewählteSpracheId = GewählteSprache?.Id ?? 0;

			return aktuelleSpracheId != gewählteSpracheId;
		}

		public void GewählteSpracheÜbernehmen()
		{
			int gewählteSpracheId = GewählteSprache?.Id ?? 0;

			// Compares with the current setting, so confirming an unchanged choice writes nothing.
			if (GewählteSpracheGeändert())
			{
				SettingsManager.LanguageId = gewählteSpracheId;
			}
		}
	}
}
