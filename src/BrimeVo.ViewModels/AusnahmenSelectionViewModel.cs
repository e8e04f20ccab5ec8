/*
 * Lists every zone as a selectable exception, grouped into sections by land, and keeps the list of
 * chosen zones. The private constructor loads and sorts all zones, and each public constructor
 * calls it first, so AlleAusnahmen is filled before GewählteAusnahmen is built. Zones whose Id is
 * in a fixed group list are selected and deselected together. Set and unset report the other rows
 * they changed as SectionRow positions.
 */
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrimeVo.ViewModels
{
    public class AusnahmenSelectionViewModel
    {
        /// <summary>
        /// Holds each zone from the fixed group list, with its section index and row index in
        /// AlleAusnahmen, so group changes can be reported by position.
        /// </summary>
        private readonly Dictionary<ZoneViewModel, SectionRow> ruhrgebietszonen;


        public string Title => languageManager.GetTranslatedString("statusapp.ausnahmegenehmigungen");
        public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");
        public string DoneText => languageManager.GetTranslatedString("statusapp.fertig");
        public List<Section<LandViewModel, ZoneViewModel>> AlleAusnahmen { get; }
        public List<ZoneViewModel> GewählteAusnahmen { get; }


        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        private AusnahmenSelectionViewModel()
        {
            // load all zones into sections
            using (var zoneRepo = new ZoneRepository())
            {
                using (var landRepo = new LandRepository())
                {
                    // The zones are sorted by title before grouping, and GroupBy keeps that order
                    // inside each land. The land groups are then sorted by land title. The query
                    // is lazy and runs at ToList below, so it must stay inside both using blocks.
                    var grouped = zoneRepo.GetAll()
                                          .Select(zone => new { zone = zone, zoneVm = new ZoneViewModel(zone) })
                                          .OrderBy(a => a.zoneVm.Titel)
                                          .GroupBy(a => a.zone.LandId, a => a.zoneVm)
                                          .Select(groupedZonen => new { groupedZonen = groupedZonen, land = new LandViewModel(landRepo.GetById(groupedZonen.Key)) })
                                          .OrderBy(a => a.land.Titel);
                    var sections = from a in grouped
                                   select new Section<LandViewModel, ZoneViewModel>(a.land.Titel, a.land, a.groupedZonen.ToList());

                    AlleAusnahmen = sections.ToList();

                    // set the whole ruhrgebiet selected if one region is selected
                    int[] ruhrgebietBereiche = new[] { 98, 754, 783, 855, 792, 801, 810, 819, 864, 882, 873, 828, 837, 846 };
                    ruhrgebietszonen = new Dictionary<ZoneViewModel, SectionRow>();
                    // The positions are taken after sorting. For example, the third zone of the
                    // second land is stored as SectionRow(1, 2).
                    for (int i = 0; i < AlleAusnahmen.Count; i++)
                    {
                        for (int j = 0; j < AlleAusnahmen[i].Items.Count; j++)
                        {
                            ZoneViewModel zoneVm = AlleAusnahmen[i].Items[j];
                            if (ruhrgebietBereiche.Contains(zoneVm.Id))
                            {
                                ruhrgebietszonen.Add(zoneVm, new SectionRow(i, j));
                            }
                        }
                    }
                }
            }
        }
        public AusnahmenSelectionViewModel(FahrzeugViewModel fahrzeug) : this()
        {
            // ToList makes a new list, so adding or removing here does not change the vehicle's
            // own collection.
            GewählteAusnahmen = fahrzeug.Ausnahmen.ToList();
        }
        public AusnahmenSelectionViewModel(System.Collections.Generic.IEnumerable<int> gewählteAusnahmenIds) : this()
        {
            var gewählteAusnahmenList = gewählteAusnahmenIds.ToList();
            // Uses the ZoneViewModel instances from AlleAusnahmen. Ids with no matching zone are
            // dropped, and a repeated Id still gives one entry, because each zone is checked once.
            GewählteAusnahmen = AlleAusnahmen.SelectMany(s => s.Items)
                                             .Where(z => gewählteAusnahmenList.Contains(z.Id))
                                             .ToList();
        }


        /// <summary>
        /// For a group zone, every member of the group is selected, and every member except the one
        /// passed in (matched by Id) is returned. For any other zone, only that zone is added and
        /// the out list stays empty.
        /// </summary>
        public void SetAusnahme(ZoneViewModel ausnahme, out List<SectionRow> zusätzlichGeändert)
        {
            zusätzlichGeändert = new List<SectionRow>();
            if (ruhrgebietszonen.Keys.Contains(ausnahme))
            {
                foreach (var pair in ruhrgebietszonen)
                {
                    SetSingleAusnahme(pair.Key);

                    if (pair.Key.Id != ausnahme.Id)
                    {
                        zusätzlichGeändert.Add(pair.Value);
                    }
                }
            }
            else
            {
                SetSingleAusnahme(ausnahme);
            }
        }
        private void SetSingleAusnahme(ZoneViewModel ausnahme)
        {
            // The match is by Id, so passing a different instance for an already chosen zone adds
            // no duplicate.
            if (!GewählteAusnahmen.Any(s => s.Id == ausnahme.Id))
            {
                GewählteAusnahmen.Add(ausnahme);
            }
        }
        /// <summary>
        /// Works the same way as SetAusnahme: removing one group zone removes the whole group and
        /// reports the others.
        /// </summary>
        public void UnsetAusnahme(ZoneViewModel ausnahme, out List<SectionRow> zusätzlichGeändert)
        {
            zusätzlichGeändert = new List<SectionRow>();
            if (ruhrgebietszonen.Keys.Contains(ausnahme))
            {
                foreach (var pair in ruhrgebietszonen)
                {
                    UnsetSingleAusnahme(pair.Key);

                    if (pair.Key.Id != ausnahme.Id)
                    {
                        zusätzlichGeändert.Add(pair.Value);
                    }
                }
            }
            else
            {
                UnsetSingleAusnahme(ausnahme);
            }
        }
        private void UnsetSingleAusnahme(ZoneViewModel ausnahme)
        {
            // The search is by Id because the list may hold a different instance than the one
            // passed in. The found instance is then the one removed.
            var a = GewählteAusnahmen.SingleOrDefault(s => s.Id == ausnahme.Id);
            if (a != null)
            {
                GewählteAusnahmen.Remove(a);
            }
        }
    }
}
