/*
 * Supplies the zone overview screen. ReloadData reads all zones and bookmarks from the
 * repositories and derives the country list and the favourites list. AddFavorit and RemoveFavorit
 * then edit FavoritenZonen in place and return the index they touched, so a list view can be
 * updated at that position. Länder and FavoritenZonen are unset until ReloadData or
 * ReloadDataAsync has run, so SelectByLandIndex and the favourite edits need a load first.
 */
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;
using BrimeVo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;

namespace BrimeVo.ViewModels
{
	public class ZoneListViewModel
	{
		private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

		public List<LandViewModel> Länder { get; set; }
		public List<ZoneViewModel> FavoritenZonen { get; set; }

		public string PageTitle => languageManager.GetTranslatedString("statusapp.zonen.uebersicht");
		public string AlleZonenSectionTitle => languageManager.GetTranslatedString("statusapp.allezonen.titel");
		public string FavoritenSectionTitle => languageManager.GetTranslatedString("statusapp.favoriten.titel");

		public string EmptyViewTitle => languageManager.GetTranslatedString("statusapp.favoriten.titel");
		public string EmptyViewDescription => languageManager.GetTranslatedString("statusapp.favoriten.erklaerung");

		public ZoneListDisplayType DisplayType { get; set; }

		public void ReloadData()
		{
			using ZoneRepository zoneRepository = new ZoneRepository();
			using ZoneLesezeichenRepository zoneLesezeichenRepository = new ZoneLesezeichenRepository();

			var allZones = zoneRepository.GetAll().Select(z => new ZoneViewModel(z)).ToList();
			// Builds one entry per distinct Land.Id, taking the Land of the first zone seen,
			// sorted by title.
			Länder = allZones
				.GroupBy(z => z.Land.Id)
				.Select(g => g.First().Land)
				.OrderBy(l => l.Titel)
				.ToList();

			// One edition shows only the favorite zones the driver has access to.
			// All other editions show all of the user's favorites.
			IVersionHelper versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
			// This is an inner join, so zones without a bookmark drop out, and a zone bookmarked
			// twice appears twice. The query is deferred until ToList below, after the optional
			// edition filter has been added.
			var favoriteZones = allZones.Join(zoneLesezeichenRepository.GetAll(),
				zone => zone.Id,
				lesezeichen => lesezeichen.ZoneId,
				(zone, lesezeichen) => new { zone = zone, lesezeichen = lesezeichen }).OrderBy(a => a.zone.Titel).Select(a => a.zone);

			if (versionHelper.Edition == AppEdition.Flueli)
			{
				var loginService = ServiceLocator.Current.GetInstance<LoginService>();
				// A missing login or a missing allowed-zone list excludes the zone.
				favoriteZones = favoriteZones.Where(zone => loginService.CurrentLogin?.ErlaubteZonen?.Contains(zone.Id) ?? false);
			}

			FavoritenZonen = favoriteZones.ToList();
		}

		/// <summary>
		/// Keeps the list ordered by invariant, case-insensitive title by inserting before the
		/// first title that compares greater. Example: with [Antwerpen, Gent], Brüssel goes to
		/// index 1. A title equal to an existing one goes after it, and duplicates are not checked.
		/// </summary>
		public int AddFavorit(ZoneViewModel newZone)
		{
			int insertionIndex = 0;
			foreach (ZoneViewModel zone in FavoritenZonen)
			{
				if (String.Compare(newZone.Titel, zone.Titel, StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					FavoritenZonen.Insert(insertionIndex, newZone);
					return insertionIndex;
				}

				insertionIndex++;
			}

			FavoritenZonen.Insert(insertionIndex, newZone);
			return insertionIndex;
		}

		public int RemoveFavorit(ZoneViewModel oldZone)
		{
			// If no zone with the same Id is present, FindIndex returns -1 and RemoveAt throws
			// ArgumentOutOfRangeException.
			int removalIndex = FavoritenZonen.FindIndex(z => z.Id == oldZone.Id);
			FavoritenZonen.RemoveAt(removalIndex);
			return removalIndex;
		}

		public async Task ReloadDataAsync()
		{
			// Runs the synchronous load on the thread pool, so both list properties are assigned
			// from that thread.
			await Task.Run(() => ReloadData());
		}

		public ZoneListForLandViewModel SelectByLandIndex(int landIndex)
		{
			return new ZoneListForLandViewModel(Länder[landIndex]);
		}
	}
}
