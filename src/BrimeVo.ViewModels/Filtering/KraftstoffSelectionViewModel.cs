/*
 * Builds one section of KraftstoffViewModel items for a picker and records which item is selected.
 * The three constructors differ in where the items come from: a supplied list sorted by Titel, a
 * repository load filtered to given ids, or every repository item unfiltered and unsorted. Title
 * and the button texts are looked up through LanguageManager on each read.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
	public class KraftstoffSelectionViewModel : ISingleSelectionSource<KraftstoffViewModel>
	{
		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public string Title => languageManager.GetTranslatedString("statusapp.kraftstoffart");
		public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");
		public string DoneText => languageManager.GetTranslatedString("statusapp.fertig");

		public KraftstoffViewModel SelectedItem { get; set; }

		public IReadOnlyList<Section<KraftstoffViewModel>> Sections { get; }

		/// <summary>
		/// The passed selection is kept as it is, even if it is not among kraftstoffe. Only this
		/// constructor sorts the list by Titel.
		/// </summary>
		public KraftstoffSelectionViewModel(IEnumerable<KraftstoffViewModel> kraftstoffe, KraftstoffViewModel selectedKraftstoff)
		{
			SelectedItem = selectedKraftstoff;
			Sections = new List<Section<KraftstoffViewModel>>
			{
				new Section<KraftstoffViewModel>(kraftstoffe.OrderBy(k => k.Titel).ToList())
			};
		}

		public KraftstoffSelectionViewModel(IEnumerable<int> kraftstoffeIds, int selectedKraftstoffId)
		{
			// The ids are materialized once, so Contains below does not re-enumerate the caller's
			// sequence for every repository item.
			var kraftstoffeIdList = kraftstoffeIds.ToList();

			using (var kraftstoffRepo = new KraftstoffRepository())
			{
				// Ids with no matching repository entry are silently dropped. The list keeps
				// repository order.
				var kraftstoffe = kraftstoffRepo.GetAll()
					.Where(kraftstoff => kraftstoffeIdList.Contains(kraftstoff.Id))
					.Select(kraftstoff => new KraftstoffViewModel(kraftstoff)).ToList();

				Sections = new List<Section<KraftstoffViewModel>>
				{
					new Section<KraftstoffViewModel>(kraftstoffe.ToList())
				};
				// SelectedItem is null when selectedKraftstoffId is not among the loaded items,
				// and SingleOrDefault throws if two loaded items share that Id.
				SelectedItem = kraftstoffe.SingleOrDefault(k => k.Id == selectedKraftstoffId);
			}
		}

		/// <summary>
		/// Loads every repository item and leaves SelectedItem null.
		/// </summary>
		public KraftstoffSelectionViewModel()
		{
			using (var kraftstoffRepo = new KraftstoffRepository())
			{
				var kraftstoffe = kraftstoffRepo.GetAll().Select(kraftstoff => new KraftstoffViewModel(kraftstoff));

				Sections = new List<Section<KraftstoffViewModel>>
				{
					new Section<KraftstoffViewModel>(kraftstoffe.ToList())
				};
			}
		}
	}
}
