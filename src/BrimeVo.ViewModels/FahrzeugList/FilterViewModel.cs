/*
 * Holds the filter and sort state of the vehicle list: the selectable vehicle types and fuels
 * loaded from their repositories, the selected ids of each, and three sort criteria. The Selected
 * and Unselected methods edit the id sets, and ApplyFilter turns a vehicle sequence into sections
 * by filtering on those ids, sorting by the current criterion and grouping by that criterion's
 * group key. Initialize has to run first, since ApplyFilter, the Filtered... properties and
 * SortOrderChanged read the lists it fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
    public class FilterViewModel
    {
        #region Liste der verfügbaren Filteroptionen

        public ReadOnlyCollection<FahrzeugartViewModel> AlleFahrzeugarten { get; private set; }
        public ReadOnlyCollection<KraftstoffViewModel> AlleKraftstoffe { get; private set; }

        #endregion

        #region Zustand der Filteroptionen

        /// <summary>
        /// Selected ids; the Selected methods check Contains first, so an id is stored at most
        /// once.
        /// </summary>
        private readonly Collection<int> filteredFahrzeugarten = new Collection<int>();
        private readonly Collection<int> filteredKraftstoffe = new Collection<int>();

        /// <summary>
        /// Rebuilt on each access in the order of AlleFahrzeugarten, so a selected id that matches
        /// no loaded option is left out.
        /// </summary>
        public ReadOnlyCollection<FahrzeugartViewModel> FilteredFahrzeugarten =>
            new ReadOnlyCollection<FahrzeugartViewModel>(AlleFahrzeugarten
                .Where(f => filteredFahrzeugarten.Contains(f.Id)).ToList());

        public ReadOnlyCollection<KraftstoffViewModel> FilteredKraftstoffe =>
            new ReadOnlyCollection<KraftstoffViewModel>(AlleKraftstoffe
                .Where(k => filteredKraftstoffe.Contains(k.Id)).ToList());

        #endregion

        #region Sortieren

        public SortingCriteria SortingCriteria { get; set; }
        public List<SortingCriteria> SortingCriterias { get; private set; }

        #region Nur Views

        public string SortingText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
            "statusapp.filter.sortieren");

        public string FilterFahrzeugartenText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
            "statusapp.fahrzeugart");

        public string FilterKraftstoffeText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
            "statusapp.kraftstoffart");

        #endregion

        #endregion


        /// <summary>
        /// Active as soon as any type or fuel id is selected, whether or not it matches a loaded
        /// option.
        /// </summary>
        public bool IsFilterActive => filteredFahrzeugarten.Count + filteredKraftstoffe.Count > 0;


        private bool isInitialized;
        public void Initialize()
        {
            if (isInitialized)
                return;
            
            using (var fahrzeugartDb = new FahrzeugartRepository())
            {
                AlleFahrzeugarten = new ReadOnlyCollection<FahrzeugartViewModel>(fahrzeugartDb.GetAll()
                    .Select(f => new FahrzeugartViewModel(f)).ToList());
            }

            using (var kraftstoffDb = new KraftstoffRepository())
            {
                AlleKraftstoffe = new ReadOnlyCollection<KraftstoffViewModel>(kraftstoffDb.GetAll()
                    .Select(k => new KraftstoffViewModel(k)).ToList());
            }

            var meineFahrzeugeTitle = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
                "statusapp.meinefahrzeuge");
            // Ids 1 to 3 are what SortOrderChanged looks up. Sorting by name puts every vehicle
            // into one section titled with the "my vehicles" text; sorting by type or fuel orders
            // by its id and names each section by its title, or by a "missing" text when none is
            // set.
            SortingCriterias = new List<SortingCriteria>
            {
                new SortingCriteria(1,
                    ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fahrzeugname"),
                    f => f.Name, f => meineFahrzeugeTitle),
                new SortingCriteria(2, FilterFahrzeugartenText, f => f.FahrzeugartId,
                    f => f.Fahrzeugart?.Titel ?? ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
                        "statusapp.filter.fahrzeugartfehlt")),
                new SortingCriteria(3, FilterKraftstoffeText, f => f.KraftstoffId,
                    f => f.Kraftstoff?.Titel ?? ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(
                        "statusapp.filter.kraftstofffehlt")),
            };

            // Sorting by name is the default after Initialize.
            SortingCriteria = SortingCriterias.First();
            isInitialized = true;
        }

        public void FahrzeugartSelected(int id)
        {
            if (!filteredFahrzeugarten.Contains(id))
                filteredFahrzeugarten.Add(id);
        }

        public void KraftstoffSelected(int id)
        {
            if (!filteredKraftstoffe.Contains(id))
                filteredKraftstoffe.Add(id);
        }

        public void FahrzeugartUnselected(int id)
        {
            if (filteredFahrzeugarten.Contains(id))
                filteredFahrzeugarten.Remove(id);
        }

        public void KraftstoffUnselected(int id)
        {
            if (filteredKraftstoffe.Contains(id))
                filteredKraftstoffe.Remove(id);
        }

        public void Reset()
        {
            filteredFahrzeugarten.Clear();
            filteredKraftstoffe.Clear();
        }

        public void SortOrderChanged(int id)
        {
            // Single throws when no criterion has the id, for example 4.
            SortingCriteria = SortingCriterias.Single(c => c.Id == id);
        }

        /// <summary>
        /// Nur das Filter-zurücksetzen. kein Sortieren oder Filtern ausführen, das müsste eh gleich im Anschluss geschehen
        /// </summary>
        public void ClearFilter()
        {
            filteredFahrzeugarten.Clear();
            filteredKraftstoffe.Clear();
        }

        public List<Section<FahrzeugViewModel>> ApplyFilter(IEnumerable<FahrzeugViewModel> fahrzeuge, bool aktivVorneSortieren = false)
        {
            // Ids are taken through the Filtered... properties, so only ids of loaded options take
            // effect.
            var fahrzeugartenIds = FilteredFahrzeugarten.Select(f => f.Id).ToList();
            var kraftstoffeIds = FilteredKraftstoffe.Select(k => k.Id).ToList();

            // Ids within one category are alternatives, and the two categories must both match:
            // with types {1, 2} and fuel {5}, a type-2 vehicle with fuel 5 stays and a type-3
            // vehicle is dropped. A category with nothing selected filters nothing.
            if (fahrzeugartenIds.Any())
                fahrzeuge = fahrzeuge.Where(f => fahrzeugartenIds.Contains(f.FahrzeugartId));
            if (kraftstoffeIds.Any())
                fahrzeuge = fahrzeuge.Where(f => kraftstoffeIds.Contains(f.KraftstoffId));

            // With aktivVorneSortieren, active vehicles come first because true sorts after false
            // and the order is descending, then the criterion orders within each part.
            fahrzeuge = aktivVorneSortieren ? fahrzeuge.OrderByDescending(f => f.IsActive).ThenBy(SortingCriteria.OrderFunc)
                : fahrzeuge.OrderBy(SortingCriteria.OrderFunc);

            // GroupBy keeps the order in which keys first appear, so sections follow the sort
            // order, items inside a section keep it too, and an empty input gives an empty list.
            return fahrzeuge.GroupBy(SortingCriteria.GroupFunc)
                .Select(g => new Section<FahrzeugViewModel>(g.Key, g.ToList())).ToList();
        }
    }
}
