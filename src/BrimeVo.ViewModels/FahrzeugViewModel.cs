/*
 * Wraps one Fahrzeug entity as an editable view model: fields are copied in by ResetChanges,
 * edited through properties, and written back by CommitChanges, which also syncs the plakette,
 * registrierung, sondereigenschaft and ausnahme mapping rows. Related lookups (Fahrzeugart,
 * Kraftstoff, Kraftstoff2, Euronorm, Zulassungsland) are stored as ids, and each id setter
 * replaces a Lazy that loads the matching view model from its repository on first access. Setting
 * FahrzeugartId also clears fuels or Euronorm the new type does not list. Delete removes the
 * mapping rows and the vehicle, then either saves a default vehicle or passes the active flag to
 * another vehicle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;
using BrimeVo.Data;
using System.Collections.ObjectModel;
using BrimeVo.Globals;
using BrimeVo.Services;
using System.Text.RegularExpressions;
using BrimeVo.Helpers;
using CommonServiceLocator;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
    /// <summary>
    /// A view model with no entity behind it stands for a vehicle not yet saved; CommitChanges
    /// creates the entity, and Delete returns the object to that state.
    /// </summary>
    public class FahrzeugViewModel : IResettable
    {

        /// <summary>
        /// Resolved through the ServiceLocator when each instance is constructed, so the locator
        /// must be configured before any FahrzeugViewModel is created.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();


        /// <summary>
        /// Backing entity, or null for an unsaved vehicle; ResetChanges and CommitChanges branch on
        /// it.
        /// </summary>
        private Fahrzeug fahrzeug;
        public int? Id { get; private set; }
        public string Name { get; set; }
        public string Kennzeichen { get; set; }
        public int? Gewicht { get; set; }
        public int? CO2 { get; set; }
        public int? Standgeräusch { get; set; }
        public DateTime? Erstzulassung { get; set; }
        /// <summary>
        /// Live list that SetPlakette keeps at most one entry per PlakettengruppeId in; it is
        /// exposed only through the read-only Plaketten wrapper.
        /// </summary>
        private List<PlaketteViewModel> plaketten;
        /// <summary>
        /// Each tuple pairs a registrierung with its optional GültigBis date, which CommitChanges
        /// writes to the mapping row.
        /// </summary>
        private List<Tuple<RegistrierungViewModel, DateTime?>> registrierungen;
        private List<SondereigenschaftViewModel> sondereigenschaften;
        private List<ZoneViewModel> ausnahmen;

        private int fahrzeugartId;
        /// <summary>
        /// Like the other Lazy fields, this stays null until its id setter runs; every constructor
        /// calls ResetChanges, which assigns every id and so creates every Lazy.
        /// </summary>
        private Lazy<FahrzeugartViewModel> fahrzeugart;
        public int FahrzeugartId
        {
            get { return fahrzeugartId; }
            // Assigning a type swaps the cached Fahrzeugart, then checks the current fuel and
            // Euronorm ids against the lists of the new type, so those ids must be set before this
            // one.
            set
            {
                fahrzeugartId = value;
                ResetLazyFahrzeugart();
                // Type 0 means no type, so fuels and Euronorm are cleared; the object setters each
                // set their id to 0.
                if (value == 0)
                {
                    Kraftstoff = null;
                    Kraftstoff2 = null;
                    Euronorm = null;
                }
                else
                {
                    // A fresh FahrzeugartViewModel is loaded here instead of reading the Lazy, so
                    // the check does not fill the cache.
                    using (FahrzeugartRepository repF = new FahrzeugartRepository())
                    {
                        var fahrzeugart = new FahrzeugartViewModel(repF.GetById(value));

                        // SingleOrDefault gives null when the id is not in the allowed list and
                        // throws if the list holds the id more than once.
                        KraftstoffViewModel newKraftstoff = fahrzeugart.Kraftstoffe.Where(k => k.Id == KraftstoffId).SingleOrDefault();
                        KraftstoffViewModel newKraftstoff2 = fahrzeugart.Kraftstoffe.Where(k => k.Id == Kraftstoff2Id).SingleOrDefault();
                        EuronormViewModel newEuronorm = fahrzeugart.Euronormen.Where(e => e.Id == EuronormId).SingleOrDefault();

                        // setzt diese Werte zurück falls sie nicht für den FahrzeugTyp zulässig sind
                        if ((KraftstoffId != 0 && newKraftstoff == null) || (Kraftstoff2Id != 0 && newKraftstoff2 == null))
                        {
                            // Either fuel being invalid clears both; the chained assignment gives
                            // null to Kraftstoff2 and then to Kraftstoff, so both ids become 0.
                            Kraftstoff = Kraftstoff2 = null;
                        }
                        if (EuronormId != 0 && newEuronorm == null)
                        {
                            Euronorm = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The getter loads from the repository on first read after FahrzeugartId changes; the
        /// setter stores only the id, and null stores 0.
        /// </summary>
        public FahrzeugartViewModel Fahrzeugart
        {
            get { return fahrzeugart.Value; }
            set { FahrzeugartId = value?.Id ?? 0; }
        }

        /// <summary>
        /// False when there is no backing entity; CommitChanges clears the stored flag when the
        /// Fahrzeugart changes.
        /// </summary>
        public bool LegacyCamper
        {
            get
            {
                return fahrzeug?.LegacyCamper ?? false;
            }
        }

        private int kraftstoffId;
        private Lazy<KraftstoffViewModel> kraftstoff;
        public int KraftstoffId
        {
            get { return kraftstoffId; }
            set
            {
                kraftstoffId = value;
                ResetLazyKraftstoff();
            }
        }

        /// <summary>
        /// Same id-plus-Lazy pattern as Fahrzeugart, but without any validation; id 0 makes the
        /// getter return null.
        /// </summary>
        public KraftstoffViewModel Kraftstoff
        {
            get { return kraftstoff.Value; }
            set { KraftstoffId = value?.Id ?? 0; }
        }

        private int kraftstoff2Id;
        private Lazy<KraftstoffViewModel> kraftstoff2;

        public int Kraftstoff2Id
        {
            get { return kraftstoff2Id; }
            set
            {
                kraftstoff2Id = value;
                ResetLazyKraftstoff2();
            }
        }

        public KraftstoffViewModel Kraftstoff2
        {
            get { return kraftstoff2.Value; }
            set { Kraftstoff2Id = value?.Id ?? 0; }
        }

        private int euronormId;
        private Lazy<EuronormViewModel> euronorm;
        public int EuronormId
        {
            get { return euronormId; }
            set
            {
                euronormId = value;
                ResetLazyEuronorm();
            }
        }

        public EuronormViewModel Euronorm
        {
            get { return euronorm.Value; }
            set { EuronormId = value?.Id ?? 0; }
        }

        private int zulassungslandId;
        private Lazy<LandViewModel> zulassungsland;

        public int ZulassungslandId
        {
            get { return zulassungslandId; }
            set
            {
                zulassungslandId = value;
                ResetLazyZulassungsland();
            }
        }

        public LandViewModel Zulassungsland
        {
            get { return zulassungsland.Value; }
            set { ZulassungslandId = value?.Id ?? 0; }
        }

        public DateTime AddedDate { get; private set; }

        public DateTime LastModifiedDate { get; private set; }

        public bool NachrüstungPM { get; set; }
        public bool NachrüstungNOx { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Empty unless active, so DetailText can join the parts without leftover text.
        /// </summary>
        public string IsActiveText
        {
            get
            {
                return IsActive ? languageManager.GetTranslatedString("statusapp.aktivesfahrzeug") : string.Empty;
            }
        }

        public string NeedsSubscriptionText
        {
            get
            {
                return NeedsSubscription ? languageManager.GetTranslatedString("statusapp.needssubscription") : string.Empty;
            }
        }

        /// <summary>
        /// Example: an active vehicle that needs a subscription gives the active text followed by
        /// the subscription text in parentheses; with neither flag set the result is empty.
        /// </summary>
        public string DetailText
        {
            get
            {
                if (IsActive && NeedsSubscription)
                {
                    return IsActiveText + " (" + NeedsSubscriptionText + ")";
                }
                else if (IsActive)
                {
                    return IsActiveText;
                }
                else if (NeedsSubscription)
                {
                    return NeedsSubscriptionText;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Legacy campers never need a subscription, and the check runs only in the Free edition;
        /// every other edition returns false.
        /// </summary>
        public bool NeedsSubscription
        {
            get
            {
                if (LegacyCamper)
                {
                    return false;
                }
                // Services are resolved on each read, so the result follows the current
                // subscription state and nothing is cached.
                var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
                if (versionHelper.Edition == AppEdition.Free)
                {
                    var subscriptionManager = ServiceLocator.Current.GetInstance<SubscriptionManager>();
                    var inAppDef = ServiceLocator.Current.GetInstance<InAppProductsDefinition>();
                    // Each group of Fahrzeugart ids is checked against its own subscription group;
                    // ids in no group never need a subscription.
                    if (new[] { 9, 10 }.Contains(FahrzeugartId) && !subscriptionManager.IsSubscribed(inAppDef.CamperSubscriptionGroup))
                    {
                        return true;
                    }
                    if (new[] { 11, 12 }.Contains(FahrzeugartId) && !subscriptionManager.IsSubscribed(inAppDef.BusSubscriptionGroup))
                    {
                        return true;
                    }
                    if (new[] { 15, 14, 16 }.Contains(FahrzeugartId) && !subscriptionManager.IsSubscribed(inAppDef.TruckSubscriptionGroup))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// A new wrapper is made on each read, but it wraps the live list, so later SetPlakette
        /// calls show through an existing wrapper.
        /// </summary>
        public ReadOnlyCollection<PlaketteViewModel> Plaketten { get { return new ReadOnlyCollection<PlaketteViewModel>(plaketten); } }

        public List<Tuple<RegistrierungViewModel, DateTime?>> Registrierungen
        {
            get { return registrierungen; }
            // A null assignment becomes an empty list, which keeps the Select calls in
            // CommitChanges from failing; the same holds for the two setters below.
            set { registrierungen = value ?? new List<Tuple<RegistrierungViewModel, DateTime?>>(); }
        }

        public List<SondereigenschaftViewModel> Sondereigenschaften
        {
            get { return sondereigenschaften; }
            set { sondereigenschaften = value ?? new List<SondereigenschaftViewModel>(); }
        }

        public List<ZoneViewModel> Ausnahmen
        {
            get { return ausnahmen; }
            set { ausnahmen = value ?? new List<ZoneViewModel>(); }
        }

        /// <summary>
        /// Starts as a blank new vehicle whose plaketten are the repository defaults.
        /// </summary>
        public FahrzeugViewModel()
        {
            ResetChanges();
        }

        public FahrzeugViewModel(Fahrzeug fahrzeug)
        {
            this.fahrzeug = fahrzeug;
            ResetChanges();
        }

        /// <summary>
        /// If no vehicle has this id, the backing entity stays null and the object becomes a blank
        /// new vehicle.
        /// </summary>
        public FahrzeugViewModel(int fahrzeugId)
        {
            using (FahrzeugRepository repF = new FahrzeugRepository())
            {
                fahrzeug = repF.GetById(fahrzeugId);
                ResetChanges();
            }
        }

        /// <summary>
        /// Returns null and changes nothing when the id is unknown; otherwise it returns the view
        /// model that was placed in the list.
        /// </summary>
        public PlaketteViewModel SetPlakette(int plaketteId)
        {
            using (PlaketteRepository repP = new PlaketteRepository())
            {
                var plakette = repP.GetById(plaketteId);
                if (plakette == null) return null;

                var plaketteViewModel = new PlaketteViewModel(plakette);
                SetPlakette(plaketteViewModel);

                return plaketteViewModel;
            }
        }

        /// <summary>
        /// The group swap keeps at most one plakette per PlakettengruppeId: adding a second
        /// plakette of a group replaces the first, and re-adding the same id is a no-op.
        /// </summary>
        public void SetPlakette(PlaketteViewModel plaketteToSet)
        {
            // Plakette schon vorhanden -> fertig
            if (plaketten.Any(p => p.Id == plaketteToSet.Id)) return;

            // andere ggf. vorhandene Plakette zur gleichen PlakettenGruppeId entfernen
            var findPlakette = plaketten.Where(p => p.PlakettengruppeId == plaketteToSet.PlakettengruppeId).SingleOrDefault();
            // SingleOrDefault above throws if the list already holds two plaketten of the group,
            // so the one-per-group rule must hold before this call.
            if (findPlakette != null)
            {
                plaketten.Remove(findPlakette);
            }

            // neue Plakette hinzufügen
            plaketten.Add(plaketteToSet);
        }

        /// <summary>
        /// The lambda reads FahrzeugartId when Value is first read, not when the Lazy is created,
        /// so it loads whatever id is current at that moment.
        /// </summary>
        private void ResetLazyFahrzeugart()
        {
            fahrzeugart = new Lazy<FahrzeugartViewModel>(() =>
            {
                if (FahrzeugartId == 0) return null;
                using (FahrzeugartRepository repF = new FahrzeugartRepository())
                {
                    return new FahrzeugartViewModel(repF.GetById(FahrzeugartId));
                }
            });
        }

        private void ResetLazyKraftstoff()
        {
            kraftstoff = new Lazy<KraftstoffViewModel>(() =>
            {
                if (KraftstoffId == 0) return null;
                using (KraftstoffRepository repK = new KraftstoffRepository())
                {
                    return new KraftstoffViewModel(repK.GetById(KraftstoffId));
                }
            });
        }

        private void ResetLazyKraftstoff2()
        {
            kraftstoff2 = new Lazy<KraftstoffViewModel>(() =>
            {
                if (Kraftstoff2Id == 0) return null;
                using (KraftstoffRepository repK = new KraftstoffRepository())
                {
                    return new KraftstoffViewModel(repK.GetById(Kraftstoff2Id));
                }
            });
        }

        private void ResetLazyEuronorm()
        {
            euronorm = new Lazy<EuronormViewModel>(() =>
            {
                if (EuronormId == 0) return null;
                using (EuronormRepository repE = new EuronormRepository())
                {
                    return new EuronormViewModel(repE.GetById(EuronormId));
                }
            });
        }

        private void ResetLazyZulassungsland()
        {
            zulassungsland = new Lazy<LandViewModel>(() =>
            {
                if (ZulassungslandId == 0) return null;
                using (LandRepository repL = new LandRepository())
                {
                    return new LandViewModel(repL.GetById(ZulassungslandId));
                }
            });
        }

        /// <summary>
        /// Writes every edited field to the entity, saves it, then brings each of the four mapping
        /// tables in line with the lists here; nothing is written to the repositories before this
        /// call.
        /// </summary>
        public void CommitChanges()
        {
            // The first commit of a new vehicle creates the entity and sets AddedDate only then;
            // later commits keep it.
            if (fahrzeug == null) fahrzeug = new Fahrzeug { AddedDate = DateTime.Now };
            // Name must not be null here, since Trim would throw; ResetChanges sets it to an empty
            // string.
            Name = Name.Trim();
            if (Kennzeichen != null)
            {
                // Upper-cases and trims, then drops every run of characters other than letters,
                // digits, hyphens and spaces; example: " ab-12 x!" becomes "AB-12 X".
                Kennzeichen = Regex.Replace(Kennzeichen.ToUpper().Trim(), "[^\\p{L}0-9- ]+", string.Empty);
                // Collapses runs of two or more whitespace characters into one space, so "AB  12"
                // becomes "AB 12".
                Kennzeichen = Regex.Replace(Kennzeichen, "\\s\\s+", " ");
            }
            fahrzeug.LastModifiedDate = LastModifiedDate = DateTime.Now;
            fahrzeug.Name = Name;
            fahrzeug.Kennzeichen = Kennzeichen;
            fahrzeug.Gewicht = Gewicht;
            fahrzeug.CO2 = CO2;
            fahrzeug.Standgeräusch = Standgeräusch;
            fahrzeug.Erstzulassung = Erstzulassung;
            fahrzeug.EuronormId = EuronormId;
            fahrzeug.ZulassungslandId = ZulassungslandId;
            fahrzeug.NachrüstungPM = NachrüstungPM;
            fahrzeug.NachrüstungNOx = NachrüstungNOx;
            // Compared before the new type is written back; once the type changes, the
            // LegacyCamper exemption in NeedsSubscription no longer applies.
            if (fahrzeug.FahrzeugartId != FahrzeugartId)
            {
                fahrzeug.LegacyCamper = false;
            }
            fahrzeug.FahrzeugartId = FahrzeugartId;

            // Normalises the fuel pair so a second fuel is never a duplicate or alone: 3,3 becomes
            // 3,0, and 0,5 becomes 5,0. The view model's own ids change too, not just the
            // entity's.
            if (KraftstoffId == Kraftstoff2Id)
            {
                Kraftstoff2Id = 0;
            }
            else if (KraftstoffId == 0 && Kraftstoff2Id != 0)
            {
                KraftstoffId = Kraftstoff2Id;
                Kraftstoff2Id = 0;
            }

            fahrzeug.KraftstoffId = KraftstoffId;
            fahrzeug.Kraftstoff2Id = Kraftstoff2Id;

            // Fahrzeug speichern
            using (FahrzeugRepository repF = new FahrzeugRepository())
            {
                // Erstes Fahrzeug (isActive)?
                if (repF.GetFirst() == null)
                {
                    // When the repository holds no vehicle yet, the one being saved becomes the
                    // active one whatever was requested.
                    IsActive = true;
                }
                // The mapping rows below are built from fahrzeug.Id, so they are written after
                // this save.
                repF.Save(fahrzeug);

                // SetActiveFahrzeug is called only when activation is requested and the entity is
                // not already active; clearing IsActive here does not deactivate a stored active
                // vehicle.
                if (IsActive && !fahrzeug.IsActive)
                {
                    repF.SetActiveFahrzeug(fahrzeug);
                }
            }
            // Id and AddedDate are copied back from the saved entity, so a new vehicle's view
            // model gets them after its first commit.
            Id = fahrzeug.Id;
            AddedDate = fahrzeug.AddedDate;

            // Plaketten speichern
            using (FahrzeugPlaketteMapRepository repFPM = new FahrzeugPlaketteMapRepository())
            {
                // Sync by difference: rows whose plakette is no longer in the list are deleted,
                // and list entries with no row are added. Example: old rows {1,2}, list {2,3}
                // deletes 1, adds 3 and leaves 2.
                List<FahrzeugPlaketteMap> oldMapping = repFPM.GetByFahrzeug(fahrzeug);
                List<int> newMapping = plaketten.Select(p => p.Id).ToList();

                // Nicht mehr im ViewModel vorhanden löschen
                foreach (FahrzeugPlaketteMap map in oldMapping)
                {
                    if (!newMapping.Contains(map.PlaketteId))
                    {
                        repFPM.Delete(map);
                    }
                }

                // Neue hinzufügen
                var oldMappingIds = oldMapping.Select(p => p.PlaketteId).ToList();
                // Membership is checked against the ids read before the deletes, so a plakette
                // that already had a row is never saved twice.
                foreach (PlaketteViewModel plakette in plaketten)
                {
                    if (!oldMappingIds.Contains(plakette.Id))
                    {
                        repFPM.Save(new FahrzeugPlaketteMap(fahrzeug.Id, plakette.Id));
                    }
                }
            }

            // Registrierungen speichern
            using (FahrzeugRegistrierungMapRepository repFR = new FahrzeugRegistrierungMapRepository())
            {
                // Same difference sync as for plaketten, and a row that stays also gets its
                // GültigBis updated.
                List<FahrzeugRegistrierungMap> oldMapping = repFR.GetByFahrzeug(fahrzeug);
                List<int> newMappingIds = registrierungen.Select(s => s.Item1.Id).ToList();

                // Nicht mehr im ViewModel vorhanden löschen
                foreach (FahrzeugRegistrierungMap map in oldMapping)
                {
                    if (!newMappingIds.Contains(map.RegistrierungId))
                    {
                        repFR.Delete(map);
                    }
                }

                // Neue hinzufügen bzw. Anpassungen der Gültigkeit übernehmen
                var oldMappingIds = oldMapping.Select(p => p.RegistrierungId).ToList();
                foreach (Tuple<RegistrierungViewModel, DateTime?> registrierung in registrierungen)
                {
                    if (!oldMappingIds.Contains(registrierung.Item1.Id))
                    {
                        repFR.Save(new FahrzeugRegistrierungMap(fahrzeug.Id, registrierung.Item1.Id, registrierung.Item2));
                    }
                    else
                    {
                        // passende bestehende Registrierung finden und ggf. Gültigkeitsdatum anpassen
                        FahrzeugRegistrierungMap frm = oldMapping.Single(r => r.RegistrierungId == registrierung.Item1.Id);
                        // A kept row is saved again only when its date differs, including a change
                        // to or from null; Single throws if the old mapping holds this
                        // registrierung twice.
                        if (frm.GültigBis != registrierung.Item2)
                        {
                            frm.GültigBis = registrierung.Item2;
                            repFR.Save(frm);
                        }
                    }
                }
            }

            // Sondereigenschaften speichern
            using (FahrzeugSondereigenschaftMapRepository repFS = new FahrzeugSondereigenschaftMapRepository())
            {
                // Difference sync by SondereigenschaftId: delete rows missing from the list, add
                // list entries without a row.
                List<FahrzeugSondereigenschaftMap> oldMapping = repFS.GetByFahrzeug(fahrzeug);
                List<int> newMapping = sondereigenschaften.Select(s => s.Id).ToList();

                // nicht mehr im ViewModel vorhanden löschen
                foreach (FahrzeugSondereigenschaftMap map in oldMapping)
                {
                    if (!newMapping.Contains(map.SondereigenschaftId))
                    {
                        repFS.Delete(map);
                    }
                }

                // neue hinzufügen
                var oldMappingIds = oldMapping.Select(p => p.SondereigenschaftId).ToList();
                foreach (SondereigenschaftViewModel sondereigenschaft in sondereigenschaften)
                {
                    if (!oldMappingIds.Contains(sondereigenschaft.Id))
                    {
                        repFS.Save(new FahrzeugSondereigenschaftMap(fahrzeug.Id, sondereigenschaft.Id));
                    }
                }
            }

            // Ausnahmen speichern
            using (FahrzeugAusnahmeMapRepository repFA = new FahrzeugAusnahmeMapRepository())
            {
                // Difference sync by ZoneId for the ausnahmen, same rules as above.
                List<FahrzeugAusnahmeMap> oldMapping = repFA.GetByFahrzeug(fahrzeug);
                List<int> newMapping = ausnahmen.Select(a => a.Id).ToList();

                // nicht mehr im ViewModel vorhanden löschen
                foreach (FahrzeugAusnahmeMap map in oldMapping)
                {
                    if (!newMapping.Contains(map.ZoneId))
                    {
                        repFA.Delete(map);
                    }
                }

                // neue hinzufügen
                var oldMappingIds = oldMapping.Select(p => p.ZoneId).ToList();
                foreach (ZoneViewModel ausnahme in ausnahmen)
                {
                    if (!oldMappingIds.Contains(ausnahme.Id))
                    {
                        repFA.Save(new FahrzeugAusnahmeMap(fahrzeug.Id, ausnahme.Id));
                    }
                }
            }
        }

        /// <summary>
        /// Discards unsaved edits: without an entity it fills blank defaults and repository default
        /// plaketten, and with one it copies every field and reloads all four mapping lists.
        /// </summary>
        public void ResetChanges()
        {
            if (fahrzeug == null)
            {
                Id = null;
                Name = string.Empty;
                Kennzeichen = string.Empty;
                Gewicht = null;
                CO2 = null;
                Standgeräusch = null;
                Erstzulassung = null;
                // Set first in this branch; with 0 the setter only clears fuels and Euronorm and
                // does not touch the repository.
                FahrzeugartId = 0;
                KraftstoffId = 0;
                Kraftstoff2Id = 0;
                EuronormId = 0;
                ZulassungslandId = 0;
                LastModifiedDate = AddedDate = default(DateTime);
                NachrüstungPM = false;
                NachrüstungNOx = false;
                IsActive = false;

                using (PlaketteRepository repP = new PlaketteRepository())
                {
                    // A new vehicle starts with the plaketten the repository marks as defaults,
                    // not an empty list.
                    plaketten = repP.GetAllDefaults().Select(p => new PlaketteViewModel(p)).ToList();
                }
                registrierungen = new List<Tuple<RegistrierungViewModel, DateTime?>>();
                sondereigenschaften = new List<SondereigenschaftViewModel>();
                ausnahmen = new List<ZoneViewModel>();
            }
            else
            {
                Id = fahrzeug.Id;
                Name = fahrzeug.Name;
                Kennzeichen = fahrzeug.Kennzeichen;
                Gewicht = fahrzeug.Gewicht;
                CO2 = fahrzeug.CO2;
                Standgeräusch = fahrzeug.Standgeräusch;
                Erstzulassung = fahrzeug.Erstzulassung;
                // The fuel and Euronorm ids are copied before FahrzeugartId so the type's validity
                // check sees the stored values instead of stale ones.
                KraftstoffId = fahrzeug.KraftstoffId;
                Kraftstoff2Id = fahrzeug.Kraftstoff2Id;
                EuronormId = fahrzeug.EuronormId;
                FahrzeugartId = fahrzeug.FahrzeugartId; // setzt Kraftstoff/Euronorm auf null falls Unzulässig
                ZulassungslandId = fahrzeug.ZulassungslandId;
                AddedDate = fahrzeug.AddedDate;
                LastModifiedDate = fahrzeug.LastModifiedDate;
                NachrüstungPM = fahrzeug.NachrüstungPM;
                NachrüstungNOx = fahrzeug.NachrüstungNOx;
                IsActive = fahrzeug.IsActive;

                using (FahrzeugPlaketteMapRepository repFPM = new FahrzeugPlaketteMapRepository())
                using (PlaketteRepository repP = new PlaketteRepository())
                {
                    // Mapping rows whose plakette no longer resolves are dropped from the list;
                    // the rows stay in the store until the next CommitChanges deletes them.
                    plaketten = repFPM.GetByFahrzeug(fahrzeug)
                        .Select(fpm => repP.GetById(fpm.PlaketteId)).Where(plakette => plakette != null)
                        .Select(plakette => new PlaketteViewModel(plakette))
                        .ToList();
                }

                using (FahrzeugRegistrierungMapRepository repFR = new FahrzeugRegistrierungMapRepository())
                using (RegistrierungRepository repR = new RegistrierungRepository())
                {
                    // Entities are resolved first so rows whose registrierung is gone can be
                    // filtered out before wrapping; the stored GültigBis is carried along in the
                    // tuple.
                    registrierungen = repFR.GetByFahrzeug(fahrzeug)
                        .Select(frm => new Tuple<Registrierung, DateTime?>(repR.GetById(frm.RegistrierungId), frm.GültigBis))
                        .Where(regTuple => regTuple.Item1 != null)
                        .Select(regTuple => new Tuple<RegistrierungViewModel, DateTime?>(new RegistrierungViewModel(regTuple.Item1), regTuple.Item2))
                        .ToList();
                }

                using (FahrzeugSondereigenschaftMapRepository repFS = new FahrzeugSondereigenschaftMapRepository())
                using (SondereigenschaftRepository repS = new SondereigenschaftRepository())
                {
                    sondereigenschaften = repFS.GetByFahrzeug(fahrzeug)
                        .Select(fsm => repS.GetById(fsm.SondereigenschaftId)).Where(s => s != null)
                        .Select(s => new SondereigenschaftViewModel(s))
                        .ToList();
                }

                using (FahrzeugAusnahmeMapRepository repFA = new FahrzeugAusnahmeMapRepository())
                using (ZoneRepository repZ = new ZoneRepository())
                {
                    ausnahmen = repFA.GetByFahrzeug(fahrzeug)
                        .Select(fam => repZ.GetById(fam.ZoneId)).Where(a => a != null)
                        .Select(a => new ZoneViewModel(a))
                        .ToList();
                }
            }
        }

        /// <summary>
        /// A vehicle that was never saved has nothing to delete, so the call does nothing.
        /// </summary>
        public void Delete()
        {
            if (fahrzeug == null) return;

            // Plakette, Registrierung, Eigenschaft, Ausnahmen löschen
            using (FahrzeugPlaketteMapRepository repFPM = new FahrzeugPlaketteMapRepository())
            {
                // Mapping rows are removed before the vehicle itself, so no row is left pointing
                // at a deleted vehicle.
                repFPM.DeleteMany(repFPM.GetByFahrzeug(fahrzeug));
            }
            using (FahrzeugRegistrierungMapRepository repFR = new FahrzeugRegistrierungMapRepository())
            {
                repFR.DeleteMany(repFR.GetByFahrzeug(fahrzeug));
            }
            using (FahrzeugSondereigenschaftMapRepository repFS = new FahrzeugSondereigenschaftMapRepository())
            {
                repFS.DeleteMany(repFS.GetByFahrzeug(fahrzeug));
            }
            using (FahrzeugAusnahmeMapRepository repFA = new FahrzeugAusnahmeMapRepository())
            {
                repFA.DeleteMany(repFA.GetByFahrzeug(fahrzeug));
            }

            // Fahrzeug löschen
            using (FahrzeugRepository repF = new FahrzeugRepository())
            {
                // After the delete, the remaining vehicles decide what follows: none left gives a
                // new default vehicle, otherwise an active deleted vehicle passes the flag on.
                repF.Delete(fahrzeug);

                // letztes -> default-Fahrzeug
                if (repF.GetFirstByMeineFahrzeug() == null)
                {
                    // ToList forces the iterator to run; without enumeration
                    // CreateAndSaveDefaultFahrzeug would neither commit nor save anything.
                    CreateAndSaveDefaultFahrzeug().ToList();
                }
                // isActive aber nicht letztes -> 1. prioritisiertes neu setzen
                else if (IsActive)
                {
                    Fahrzeug newFirst = repF.GetFirstPrioritizedByMeineFahrzeuge();
                    // Committing the copy with IsActive true goes through the SetActiveFahrzeug
                    // branch of CommitChanges, since the stored entity is not active yet.
                    if (newFirst != null) new FahrzeugViewModel(newFirst) { IsActive = true }.CommitChanges();
                }
            }

            // Dropping the entity makes ResetChanges fill the blank-vehicle defaults, so this
            // object can be reused as a new vehicle.
            fahrzeug = null;
            ResetChanges();
        }

        /// <summary>
        /// An iterator method: the vehicle is created and committed only when the sequence is
        /// enumerated, and each enumeration creates and saves another vehicle.
        /// </summary>
        public static IEnumerable<FahrzeugViewModel> CreateAndSaveDefaultFahrzeug()
        {
            var languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

            // The constructor runs ResetChanges first, so the default plaketten are already set;
            // the initializer then sets the translated name, the active flag and the Fahrzeugart.
            var fahrzeug = new FahrzeugViewModel()
            {
                Name = languageManager.GetTranslatedString("statusapp.defaultfahrzeug.name"),
                IsActive = true,
                FahrzeugartId = FahrzeugartRepository.M1_PKW
            };
            fahrzeug.CommitChanges();
            // CommitChanges has already run, so the yielded view model carries the Id and
            // AddedDate from the save.
            yield return fahrzeug;
        }

        /// <summary>
        /// Diagnostic text with id, name and active flag; Id is printed empty while the vehicle is
        /// unsaved.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ID: {0}, Name: {1}, IstAktiv: {2}", Id, Name, IsActive);
        }
    }
}
