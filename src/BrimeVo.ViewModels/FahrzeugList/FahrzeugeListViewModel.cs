/*
 * Keeps the user's vehicles for a list screen in two forms: the full list AlleFahrzeuge and the
 * grouped, filtered and sorted sections in Fahrzeuge that FilterViewModel builds from it.
 * ReloadDataIfNeeded reads everything from the repository only when the repository save counter or
 * the subscription change counter differs from the values it last saw. Add and delete change the
 * in-memory list, call ApplyFilter to rebuild the sections and return a position or result for the
 * view. Both lists stay null until the first ReloadDataIfNeeded, so that call has to come before
 * add, delete or IsNewFahrzeugAllowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
    public class FahrzeugeListViewModel
    {
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();
        /// <summary>
        /// Both counters start as null, so the first ReloadDataIfNeeded always reloads, because
        /// null never equals an int.
        /// </summary>
        private int? fahrzeugeLastSaveCount;
        private int? subscriptionStatusChangeCount;

        public List<Section<FahrzeugViewModel>> Fahrzeuge { get; private set; }
        private List<FahrzeugViewModel> AlleFahrzeuge { get; set; }

        /// <summary>
        /// Once a delete leaves fewer vehicles than this, the filter is cleared.
        /// </summary>
        public readonly int MinFahrzeugeForFilterButton = 10;

        #region Nur für Views

        public string PageTitle => languageManager.GetTranslatedString("statusapp.fahrzeuge");

        public string FahrzeuglimitErreichtTitle => languageManager.GetTranslatedString("statusapp.maximaleFahrzeuge.titel");
        public string FahrzeuglimitErreichtMessageBasic => languageManager.GetTranslatedString("statusapp.maximaleFahrzeuge.basic");
        public string FahrzeuglimitErreichtMessageFleet => languageManager.GetTranslatedString("statusapp.maximaleFahrzeuge.fleet");
        public string OkText => languageManager.GetTranslatedString("statusapp.ok");
        public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");

        public FilterViewModel FilterViewModel { get; }
        public bool IsFilterActive => FilterViewModel.IsFilterActive;

        public bool IsNewFahrzeugAllowed
        {
            get
            {
                // Free edition: one vehicle plus one per purchased extra-vehicle product, plus 2
                // if any of the three subscription groups is active; with both extras and a
                // subscription the limit is 5, so a fifth vehicle can still be added while 4
                // exist. LoginBased uses the current login's allowance, and every other edition
                // gets false.
                switch (ServiceLocator.Current.GetInstance<IVersionHelper>().Edition)
                {
                    case AppEdition.Free:
                        var productsDef = ServiceLocator.Current.GetInstance<InAppProductsDefinition>();

                        var fahrzeugeMax = 1;
                        fahrzeugeMax += new[]
                        {
                            SettingsManager.GetInAppPurchaseStatus(productsDef.AdditionalVehicle1),
                            SettingsManager.GetInAppPurchaseStatus(productsDef.AdditionalVehicle2)
                        }.Count(b => b);

                        var subsMgr = ServiceLocator.Current.GetInstance<SubscriptionManager>();
                        if (subsMgr.IsSubscribed(productsDef.CamperSubscriptionGroup) ||
                            subsMgr.IsSubscribed(productsDef.BusSubscriptionGroup) ||
                            subsMgr.IsSubscribed(productsDef.TruckSubscriptionGroup))
                            fahrzeugeMax += 2;

                        return AlleFahrzeuge.Count < fahrzeugeMax;
                    case AppEdition.LoginBased:
                        var service = ServiceLocator.Current.GetInstance<LoginService>();
                        if (!service.CurrentLogin.HasValue)
                            return false;

                        return AlleFahrzeuge.Count < service.CurrentLogin.Value.AnzahlFahrzeuge;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Null-safe, so it returns 0 before the first load.
        /// </summary>
        public int FahrzeugeCount => AlleFahrzeuge?.Count ?? 0;

        #endregion

        public FahrzeugeListViewModel()
        {
            FilterViewModel = ServiceLocator.Current.GetInstance<FilterViewModel>();
            // Initialize returns early on an instance that was already initialized, so its option
            // lists are not loaded again.
            FilterViewModel.Initialize();
        }

        public bool ReloadDataIfNeeded()
        {
            var subsMgr = ServiceLocator.Current.GetInstance<SubscriptionManager>();
            // A missing SubscriptionManager counts as 0 on both the comparison and the stored
            // value, so it never triggers a reload by itself.
            var needsReloading =
                fahrzeugeLastSaveCount != FahrzeugRepository.SaveCount || //neues oder editiertes Fahrzeug oder gelöschtes Fahrzeug
                subscriptionStatusChangeCount != (subsMgr?.SubscriptionStatusChangeCount ?? 0); //aktueller oder nicht mehr aktueller Kauf von Abo bzw Zusatzfahrzeug-In-App-Kaufes
            if (!needsReloading)
                return false;

            // The counters are stored before loading; returning false means the existing lists
            // were kept unchanged.
            fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
            subscriptionStatusChangeCount = subsMgr?.SubscriptionStatusChangeCount ?? 0;

            using (var fahrzeugDb = new FahrzeugRepository())
            {
                var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
                // The whole list is replaced rather than merged, so earlier in-memory additions
                // are discarded.
                AlleFahrzeuge =
                    fahrzeugDb.GetAll().Select(f => new FahrzeugViewModel(f)).ToList();

                //beim allerersten Programmstart gibt es kein Fahrzeug und es wird automatisch ein default-PKW erstellt
                if (!AlleFahrzeuge.Any())
                {
                    AlleFahrzeuge = FahrzeugViewModel.CreateAndSaveDefaultFahrzeug().ToList();
                }

                // Rebuilds Fahrzeuge with the current filter and sort before true is returned.
                ApplyFilter();
            }
            return true;
        }

        /// <summary>
        /// Returns where the added vehicle landed in the rebuilt sections, matched by Id: row is
        /// null when it is the only item of its section, and both values are null when the active
        /// filter hides it.
        /// </summary>
        public (int? section, int? row) AddMeinFahrzeug(FahrzeugViewModel fahrzeug)
        {
            AlleFahrzeuge.Add(fahrzeug);
            // Lifted addition on int?, so a counter that is still null stays null.
            fahrzeugeLastSaveCount = fahrzeugeLastSaveCount + 1;
            ApplyFilter();

            for (var i = 0; i < Fahrzeuge.Count; i++)
            {
                for (var j = 0; j < Fahrzeuge[i].Items.Count; j++)
                {
                    var f = Fahrzeuge[i].Items[j];
                    if (fahrzeug.Id == f.Id)
                    {
                        return (i, Fahrzeuge[i].Items.Count == 1 ? null : (int?)j);
                    }
                }
            }

            return (null, null);
        }

        public FahrzeugDeleteResult DeleteMeinFahrzeug(int section, int row)
        {
            // Indices refer to the filtered sections currently shown, not to AlleFahrzeuge.
            if (section < 0 || section >= Fahrzeuge.Count)
                throw new IndexOutOfRangeException(nameof(section));

            if (row < 0 || row >= Fahrzeuge[section].Items.Count)
                throw new IndexOutOfRangeException(nameof(row));

            return DeleteMeinFahrzeug(Fahrzeuge[section].Items[row]);
        }

        public FahrzeugDeleteResult DeleteMeinFahrzeug(FahrzeugViewModel fahrzeug)
        {
            // Matched by Id; SingleOrDefault throws if two entries share the Id, and an Id not in
            // the list raises ArgumentException.
            var fahrzeugInList = AlleFahrzeuge.SingleOrDefault(f => f.Id == fahrzeug.Id);
            if (fahrzeugInList == null)
                throw new ArgumentException(nameof(fahrzeug));

            var endOfSectionReached = false;
            // Checked before deleting because the rebuilt sections will no longer hold the
            // vehicle, so afterwards it is too late to tell whether its section disappeared.
            for (var i = 0; i < Fahrzeuge.Count; i++)
            {
                for (var j = 0; j < Fahrzeuge[i].Items.Count; j++)
                {
                    var f = Fahrzeuge[i].Items[j];
                    if (fahrzeug.Id == f.Id && Fahrzeuge[i].Items.Count == 1)
                    {
                        endOfSectionReached = true;
                    }
                }
            }

            // Delete is called on the instance that was passed in, while the instance found in
            // AlleFahrzeuge is the one removed from the list.
            fahrzeug.Delete();

            AlleFahrzeuge.Remove(fahrzeugInList);
            fahrzeugeLastSaveCount = fahrzeugeLastSaveCount + 1;

            // Result Replaced tells the view that the list now holds only the new default vehicle.
            if (!AlleFahrzeuge.Any())
            {
                //falls nur noch überhaupt keines übrig, wird automatisch ein 'Default-PKW' angelegt und eingeblendet
                AlleFahrzeuge = FahrzeugViewModel.CreateAndSaveDefaultFahrzeug().ToList();
                ApplyFilter();
                return FahrzeugDeleteResult.Replaced;
            }

            // For example, deleting one of 10 vehicles leaves 9, which is below the threshold, so
            // the filter is cleared and the result is Reload.
            if (FahrzeugeCount < MinFahrzeugeForFilterButton)
            {
                FilterViewModel.ClearFilter();
                ApplyFilter();
                return FahrzeugDeleteResult.Reload;
            }

            ApplyFilter();
            // SuccessLastInSection means the vehicle's section held only it and is now gone.
            return !endOfSectionReached ? FahrzeugDeleteResult.Success : FahrzeugDeleteResult.SuccessLastInSection;
        }

        public void ApplyFilter()
        {
            // Uses the default ordering, without putting active vehicles first.
            Fahrzeuge = FilterViewModel.ApplyFilter(AlleFahrzeuge);
        }

        public bool HasData()
        {
            // Asks the repository directly with GetMeineFahrzeuge and ignores the in-memory lists.
            using (var db = new FahrzeugRepository())
            {
                return db.GetMeineFahrzeuge().Any();
            }
        }
    }
}
