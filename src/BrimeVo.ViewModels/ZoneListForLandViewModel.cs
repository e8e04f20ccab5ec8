using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
	public class ZoneListForLandViewModel
	{
	    private readonly LandViewModel land;
	    /// <summary>
	    /// Snapshots of both change counters. Any difference from the current values, not only an
	    /// increase, counts as a change.
	    /// </summary>
	    private int fahrzeugeLastSaveCount;
	    private int subscriptionStatusChangeCount;

        // get;set; because this set will be called later on for updates.
        public List<ZoneViewModel> Zonen { get; set; }


	    public string Titel => land.Titel;


        public string OkText => languageManager.GetTranslatedString("statusapp.ok");
	    public string InhaltNichtVerfügbarTitle => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.inhalt.titel");
	    public string InhaltNichtVerfügbarMessageFleet => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.inhalt.erklaerung");
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();


        /// <summary>
        /// Für Xamarin Forms.
        /// </summary>
        public ZoneListForLandViewModel(LandViewModel land)
	    {
	        this.land = land;

            fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
            // A missing SubscriptionManager counts as 0, both here and in
            // UpdateEinfahrstatusIfNeeded, so the comparison stays stable.
            subscriptionStatusChangeCount = ServiceLocator.Current.GetInstance<SubscriptionManager>()?.SubscriptionStatusChangeCount ?? 0;
        }


        /// <summary>
        /// Erneuert Einfahrerlaubnis von Zonen falls sich das Fahrzeug oder das Abo geändert hat.
        /// </summary>
        /// <returns>Ob eine Änderung vorgenommen wurde, die die Einfahrerlaubnis veränderte.</returns>
	    public bool UpdateEinfahrstatusIfNeeded()
	    {
            var subscriptionManager = ServiceLocator.Current.GetInstance<SubscriptionManager>();
	        // Requires that RefreshData has run, because ResetEinfahrstatus iterates Zonen. The
	        // counters are updated before the reset, so each change is handled once.
	        if (fahrzeugeLastSaveCount != FahrzeugRepository.SaveCount ||
	            subscriptionStatusChangeCount != (subscriptionManager?.SubscriptionStatusChangeCount ?? 0))
	        {
	            fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
	            subscriptionStatusChangeCount = subscriptionManager?.SubscriptionStatusChangeCount ?? 0;
                ResetEinfahrstatus();
	            return true;
	        }

	        return false;
	    }

        /// <summary>
        /// Überprüft anhand der App-Edition und des App-Logins, ob der gewünschte Zonen Inhalt angezeigt werden darf.
        /// </summary>
	    public bool IstZoneErlaubt(ZoneViewModel zone)
	    {
	        var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            var loginService = ServiceLocator.Current.GetInstance<LoginService>();

	        // The Basic edition allows every zone. Other editions allow only zones listed for the
	        // current login, and without a login nothing is allowed.
	        if (versionHelper.Edition != AppEdition.Basic)
            {
                return loginService.CurrentLogin?.ErlaubteZonen?.Contains(zone.Id) ?? false;
	        }

	        return true;
	    }

        /// <summary>
        /// Aktualisiert Einfahrerlaubnis von den Zonen.
        /// </summary>
	    private void ResetEinfahrstatus()
	    {
            foreach (var zone in Zonen)
	        {
	            zone.UpdateEinfahrstatusIfNeeded("ZoneListForLandViewModel");
	        }
	    }

        /// <summary>
        /// Für Xamarin Native.
        /// </summary>
        public ZoneListForLandViewModel(int landId)
		{
			using (var repo = new LandRepository())
			{
				land = new LandViewModel(repo.GetById(landId));
			}
			// Taken after the land is loaded. The first check returns false unless a vehicle save
			// or subscription change happens later.
			fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
			subscriptionStatusChangeCount = ServiceLocator.Current.GetInstance<SubscriptionManager>()?.SubscriptionStatusChangeCount ?? 0;
		}

        /// <summary>
        /// Füllt die Zonen des Landes, nach Titel sortiert.
        /// </summary>
		public void RefreshData()
		{
			// Replaces the list, so each ZoneViewModel from land.Zonen is shared rather than
			// rebuilt.
			Zonen = land.Zonen.OrderBy(z => z.Titel).ToList();
		}
	}
}
