/*
 * Builds the data for choosing one plakette within a single plakettengruppe. A shared private
 * constructor loads the group's plaketten into two sections and preselects the group's default
 * plakette. Each public constructor then replaces that preselection, using a vehicle, a given view
 * model or an id. The first section lists the group's non-default plaketten sorted by Titel in
 * descending order, and the second section holds only the default.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
	public class PlaketteSelectionViewModel : ISingleSelectionSource<PlaketteViewModel>
	{
		public int PlakettengruppenId { get; }
		public PlaketteViewModel SelectedItem { get; set; }
		public IReadOnlyList<Section<PlaketteViewModel>> Sections { get; }

		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		private PlaketteSelectionViewModel(int plakettengruppeId)
		{
			this.PlakettengruppenId = plakettengruppeId;

			// The repository is disposed at the end of this block, so the default plakette and the
			// ToList call build everything the sections need before it closes.
			using (var repP = new PlaketteRepository())
			{
				var defaultPlakette = new PlaketteViewModel(repP.GetDefaultByGruppe(plakettengruppeId));

				this.Sections = new List<Section<PlaketteViewModel>>
					{
						new Section<PlaketteViewModel>(languageManager.GetTranslatedString("statusapp.plakettenauswahl.auswaehlen"),
													   repP.GetByGruppeWithoutDefault(plakettengruppeId)
														   .Select(p => new PlaketteViewModel(p))
														   .OrderByDescending(p => p.Titel)
														   .ToList()),
						new Section<PlaketteViewModel>(languageManager.GetTranslatedString("statusapp.plakettenauswahl.entfernen"),
													   new List<PlaketteViewModel> { defaultPlakette })
					};

				// This is the fallback selection: every public constructor runs this code first
				// and may overwrite it.
				this.SelectedItem = defaultPlakette;
			}
		}

		public PlaketteSelectionViewModel(FahrzeugViewModel fahrzeug, int plakettengruppeId) : this(plakettengruppeId)
		{
			// Takes the vehicle's first plakette in this group. That instance comes from the
			// vehicle, not from Sections. A vehicle without a plakette in this group keeps the
			// default.
			this.SelectedItem = fahrzeug.Plaketten.FirstOrDefault(p => p.PlakettengruppeId == plakettengruppeId) ?? this.SelectedItem;
		}

		public PlaketteSelectionViewModel(PlaketteViewModel gewähltePlakette, int plakettengruppeId) : this(plakettengruppeId)
		{
			this.SelectedItem = gewähltePlakette;
		}

		public PlaketteSelectionViewModel(int gewähltePlaketteId, int plakettenGruppeId) : this(plakettenGruppeId)
		{
			// Searches both sections. SingleOrDefault throws if two items share the id, and an
			// unknown id leaves the default selected.
			var gewähltePlakette = Sections.SelectMany(s => s.Items).SingleOrDefault(p => p.Id == gewähltePlaketteId);
			if (gewähltePlakette != null)
			{
				this.SelectedItem = gewähltePlakette;
			}
		}

		/// <summary>
		/// These texts are translated on each read, while the section headers are fixed once at
		/// construction.
		/// </summary>
		public string Title => this.languageManager.GetTranslatedString("statusapp.plaketten");

		public string CancelText => this.languageManager.GetTranslatedString("statusapp.abbrechen");

		public string DoneText => this.languageManager.GetTranslatedString("statusapp.fertig");
	}
}
