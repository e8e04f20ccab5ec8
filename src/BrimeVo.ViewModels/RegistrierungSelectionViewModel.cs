/*
 * Supplies the registrierung picker: all registrierungen grouped into one section per country,
 * plus an editable list of chosen ones, each paired with an optional valid-until date. Sections
 * are ordered by the land's Titel, and the items inside each section by their own Titel. The
 * chosen list comes from a vehicle or from ids. SetRegistrierung and UnsetRegistrierung then
 * replace or remove entries by registrierung Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
	public class RegistrierungSelectionViewModel
	{
		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public string CancelText => this.languageManager.GetTranslatedString("statusapp.abbrechen");

		public string DoneText => this.languageManager.GetTranslatedString("statusapp.fertig");

		public List<Section<RegistrierungViewModel>> AlleRegistrierungen { get; }

		/// <summary>
		/// Item1 is the registrierung and Item2 is its valid-until date, or null if none is known.
		/// </summary>
		public List<Tuple<RegistrierungViewModel, DateTime?>> GewählteRegistrierungen { get; }

		private RegistrierungSelectionViewModel()
		{
			using (RegistrierungRepository repR = new RegistrierungRepository()) {
				using (LandRepository repL = new LandRepository()) {
					// Sorting by Titel before grouping leaves each section's items sorted, because
					// grouping keeps the order of its input.
					var grouped = from reg in repR.GetAll()
								  let regVm = new RegistrierungViewModel(reg)
								  orderby regVm.Titel
								  group regVm by reg.LandId into groupedRegs
								  select new { groupedRegs, land = new LandViewModel(repL.GetById(groupedRegs.Key)) } into a
								  orderby a.land.Titel
								  select new Section<RegistrierungViewModel>(a.land.Titel, a.groupedRegs.ToList());

					AlleRegistrierungen = grouped.ToList();
				}
			}
		}

		public RegistrierungSelectionViewModel(FahrzeugViewModel fahrzeug) : this()
		{
			// ToList copies the vehicle's list, so Set and Unset change only this copy.
			this.GewählteRegistrierungen = fahrzeug.Registrierungen.ToList();
		}

		public RegistrierungSelectionViewModel(IEnumerable<int> gewählteRegistrierungenIds) : this()
		{
			var gewählteRegistrierungenList = gewählteRegistrierungenIds.ToList();

			// Takes the matching view models from the sections, so the selection uses the same
			// instances. No date is known here, so Item2 is null.
			this.GewählteRegistrierungen = this.AlleRegistrierungen
											   .SelectMany(s => s.Items)
											   .Where(r => gewählteRegistrierungenList.Contains(r.Id))
											   .Select(r => new Tuple<RegistrierungViewModel, DateTime?>(r, null))
											   .ToList();
		}

		public void SetRegistrierung(RegistrierungViewModel registrierung, DateTime? gültigBis = null)
		{
			// Removing first means that setting an already chosen registrierung replaces its entry
			// and moves it to the end with the new date.
			UnsetRegistrierung(registrierung);
			GewählteRegistrierungen.Add(new Tuple<RegistrierungViewModel, DateTime?>(registrierung, gültigBis));
		}

		public void UnsetRegistrierung(RegistrierungViewModel registrierung)
		{
			// Matches by Id, not by reference. SingleOrDefault throws if the list already holds
			// two entries with that Id.
			var alteRegistrierung = this.GewählteRegistrierungen.SingleOrDefault(r => r.Item1.Id == registrierung.Id);
			if (alteRegistrierung != null)
			{
				GewählteRegistrierungen.Remove(alteRegistrierung);
			}
		}
	}
}
