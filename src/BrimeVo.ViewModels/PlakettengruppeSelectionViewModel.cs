/*
 * Supplies the plakettengruppen picker, grouped by country, and records at most one newly chosen
 * plakette per group. The private constructor builds one section per LandId, titled with that
 * land's Titel and ordered by it. The public constructors add the plaketten already chosen.
 * SetPlakette collects new choices, which NeuGewähltePlaketten returns as a list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
	public class PlakettengruppeSelectionViewModel
	{
		public IReadOnlyList<Section<PlakettengruppeViewModel>> Sections { get; }
		public ReadOnlyCollection<PlaketteViewModel> GewähltePlaketten { get; }
		/// <summary>
		/// Builds a new list on each read, so changes to the returned list do not reach the
		/// dictionary.
		/// </summary>
		public List<PlaketteViewModel> NeuGewähltePlaketten { get { return neuGewähltePlaketten.Values.ToList(); } }

		/// <summary>
		/// Keyed by PlakettengruppeId, so only one new choice per group is kept.
		/// </summary>
		Dictionary<int, PlaketteViewModel> neuGewähltePlaketten = new Dictionary<int, PlaketteViewModel>();

		private PlakettengruppeSelectionViewModel()
		{
			using (PlakettengruppeRepository repP = new PlakettengruppeRepository()) {
				using (LandRepository repL = new LandRepository()) {
					// Within a section, the groups keep the order returned by GetAll. repL.GetById
					// runs once per LandId while the query is enumerated.
					var grouped = from plakettengruppe in repP.GetAll()
								  group new PlakettengruppeViewModel(plakettengruppe) by plakettengruppe.LandId into groupedPlakettengruppen
								  select new { groupedPlakettengruppen, land = new LandViewModel(repL.GetById(groupedPlakettengruppen.Key)) } into a
								  orderby a.land.Titel
								  select new Section<PlakettengruppeViewModel>(a.land.Titel, a.groupedPlakettengruppen.ToList());

					// ToList runs the deferred query while both repositories are still open.
					Sections = grouped.ToList();
				}
			}
		}

		public PlakettengruppeSelectionViewModel(FahrzeugViewModel fahrzeug) : this()
		{
			this.GewähltePlaketten = fahrzeug.Plaketten;
		}

		public PlakettengruppeSelectionViewModel(IEnumerable<int> gewähltePlakettenIds) : this()
		{
			var gewähltePlakettenIdList = gewähltePlakettenIds.ToList();

			using (PlaketteRepository repP = new PlaketteRepository())
			{
				// Ids with no matching plakette are dropped. A repeated id yields only one entry,
				// because the filter runs over the plaketten rather than over the ids.
				var gewähltePlaketten = from plakette in repP.GetAll()
										where gewähltePlakettenIdList.Contains(plakette.Id)
										select new PlaketteViewModel(plakette);

				this.GewähltePlaketten = new ReadOnlyCollection<PlaketteViewModel>(gewähltePlaketten.ToList());
			}
		}

		public void SetPlakette(PlaketteViewModel plakette)
		{
			// Overwrites any earlier choice for the same group: setting A and then B in group 3
			// leaves only B.
			neuGewähltePlaketten[plakette.PlakettengruppeId] = plakette;
		}
		
	}
}
