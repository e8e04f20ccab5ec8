/*
 * Supplies the special-properties picker: every Sondereigenschaft sorted by Titel, plus a mutable
 * list of chosen ones taken from a vehicle or from ids. SetSondereigenschaft and
 * UnsetSondereigenschaft add and remove chosen entries by Id. IsSondereigenschaftErlaubt decides
 * for each item whether the current edition and login allow it. The translated texts, including
 * those for a not-available notice, are looked up on each read.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
	public class SondereigenschaftenSelectionViewModel
	{
		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public string Title => this.languageManager.GetTranslatedString("statusapp.sondereigenschaften");

		public string CancelText => this.languageManager.GetTranslatedString("statusapp.abbrechen");

		public string DoneText => this.languageManager.GetTranslatedString("statusapp.fertig");

		/// <summary>
		/// Filled once in the private constructor, which every public constructor calls first.
		/// </summary>
		public List<SondereigenschaftViewModel> AlleSondereigenschaften { get; }
		public List<SondereigenschaftViewModel> GewählteSondereigenschaften { get; }

		public string OkText => this.languageManager.GetTranslatedString("statusapp.ok");

		public string FunktionNichtVerfügbarTitle => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.funktion.titel");

		public string FunktionNichtVerfügbarMessageFleet => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.funktion.erklaerung");

		private SondereigenschaftenSelectionViewModel()
		{

			using (SondereigenschaftRepository repS = new SondereigenschaftRepository())
			{
				var sondereigenschaften = from s in repS.GetAll()
										  select new SondereigenschaftViewModel(s)
											  into sVm
										  orderby sVm.Titel
										  select sVm;
				this.AlleSondereigenschaften = sondereigenschaften.ToList();
			}
		}


		public SondereigenschaftenSelectionViewModel(FahrzeugViewModel fahrzeug) : this()
		{

			// This is a copy of the vehicle's list, so edits here do not touch the vehicle.
			this.GewählteSondereigenschaften = fahrzeug.Sondereigenschaften.ToList();
		}

		public SondereigenschaftenSelectionViewModel(IEnumerable<int> gewählteSondereigenschaften) : this()
		{
			var gewählteSondereigenschaftenList = gewählteSondereigenschaften.ToList();
		

			// Ids with no matching Sondereigenschaft are dropped. The chosen entries are the same
			// instances as those in AlleSondereigenschaften.
			this.GewählteSondereigenschaften = AlleSondereigenschaften
											   .Where(s =>gewählteSondereigenschaftenList.Contains(s.Id))
											   .ToList();
		}

		public void SetSondereigenschaft(SondereigenschaftViewModel sondereigenschaft)
		{
			// Removing by Id first stops the same Sondereigenschaft from being added twice.
			UnsetSondereigenschaft(sondereigenschaft);
			GewählteSondereigenschaften.Add(sondereigenschaft);
		}

		public void UnsetSondereigenschaft(SondereigenschaftViewModel sondereigenschaft)
		{
			// SingleOrDefault throws if two chosen entries already share this Id.
			var alteSondereigenschaft = this.GewählteSondereigenschaften.SingleOrDefault(s => s.Id == sondereigenschaft.Id);
			if (alteSondereigenschaft != null)
			{
				GewählteSondereigenschaften.Remove(alteSondereigenschaft);
			}
		}

		public bool IsSondereigenschaftErlaubt(SondereigenschaftViewModel sondereigenschaft)
		{
			// Both services are resolved again on each call.
			IVersionHelper versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
			LoginService loginService = ServiceLocator.Current.GetInstance<LoginService>();

			// Only this Id is restricted, and only outside the Free edition. There, the current
			// login's OldtimerErlaubt decides, and no login means not allowed. In the Free
			// edition, and for every other Id, the method returns true.
			if (sondereigenschaft.Id == 5 && versionHelper.Edition != AppEdition.Free) // Oldtimer
			{
				return loginService.CurrentLogin?.OldtimerErlaubt ?? false;
			}

			return true;
		}
	}
}
