/*
 * Loads every LandViewModel from the repository into one section sorted by Titel, then optionally
 * preselects an entry. Both selecting constructors chain to the parameterless one, so Sections is
 * filled before SelectedItem is set.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data;
using CommonServiceLocator;
using BrimeVo.Services;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
	public class LandSelectionViewModel : ISingleSelectionSource<LandViewModel>
	{
		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public string Title => languageManager.GetTranslatedString("statusapp.zulassungsland");
		public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");
		public string DoneText => languageManager.GetTranslatedString("statusapp.fertig");

		public LandViewModel SelectedItem { get; set; }

		public IReadOnlyList<Section<LandViewModel>> Sections { get; }

		public LandSelectionViewModel()
		{
			using (var landRepo = new LandRepository())
			{
				var laender = landRepo.GetAll().Select(land => new LandViewModel(land));

				Sections = new List<Section<LandViewModel>>
				{
					new Section<LandViewModel>(laender.OrderBy(land => land.Titel).ToList()),
				};
			}
		}

		public LandSelectionViewModel(FahrzeugViewModel vm)
			: this()
		{
			// Takes the vehicle's own Zulassungsland object rather than one of the freshly loaded
			// items, so it need not be reference-equal to any entry in Sections.
			SelectedItem = vm.Zulassungsland;
		}

		public LandSelectionViewModel(int zulassungslandId)
			: this()
		{
			// Searches across all sections by Id. An unknown id gives null, and a duplicate Id
			// throws.
			SelectedItem = Sections.SelectMany(s => s.Items).SingleOrDefault(l => l.Id == zulassungslandId);
		}
	}
}
