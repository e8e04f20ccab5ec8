using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Models;
using BrimeVo.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BrimeVo.ViewModels
{
    /// <summary>
    /// The view model corresponding to a single Zone object.
    /// </summary>
    public class ZoneViewModel
    {
        private readonly LanguageManager languageManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>();
        private readonly List<string> viewsNotifiedAboutEinfahrstatusChanged = new List<string>();
        private readonly Zone zone;
        private Lazy<ZoneTranslation> translation;
        private DateTime dateForEinfahrstatus = DateTime.Now;

        /// <summary>
        /// The identifier of this object in the database. Is <c>0</c>, when object is not stored in database.
        /// </summary>
        public int Id => zone.Id;
        /// <summary>
        /// The identifier of the parent zone. Is <c>null</c> if zone has no parent zone.
        /// </summary>
        public int? ElternzoneId => zone.ElternzoneId;
        /// <summary>
        /// The parent zone. Is <c>null</c> if zone has no parent zone.
        /// </summary>
        public ZoneViewModel Elternzone => elternzone.Value;
        /// <summary>
        /// The child zones.
        /// </summary>
        public ReadOnlyCollection<ZoneViewModel> Kinderzonen => kinderzonen.Value;
        /// <summary>
        /// The identifier of the country, for which this zone is valid.
        /// </summary>
        public int LandId => zone.LandId;
        /// <summary>
        /// The country, for which this zone is valid.
        /// </summary>
        public LandViewModel Land => land.Value;
        /// <summary>
        /// The stickers ("Plaketten") that are related to this zone object.
        /// </summary>
        public ReadOnlyCollection<PlaketteViewModel> Plaketten => plaketten.Value;
        /// <summary>
        /// The map area coordinates for this zone object as KML.
        /// </summary>
        public string KML => zone.KML;
        /// <summary>
        /// The minimum Latitude of the map area.
        /// </summary>
        public double MinLatitude => zone.MinLatitude;
        /// <summary>
        /// The maximum Latitude of the map area.
        /// </summary>
        public double MaxLatitude => zone.MaxLatitude;
        /// <summary>
        /// The minimum Longitude of the map area.
        /// </summary>
        public double MinLongitude => zone.MinLongitude;
        /// <summary>
        /// The maximum Longitude of the map area.
        /// </summary>
        public double MaxLongitude => zone.MaxLongitude;
        /// <summary>
        /// Indicates, whether the zone object is not in force yet.
        /// </summary>
        public bool InPlanung => false;
        /// <summary>
        /// Filename of the image representing this zone object, or <c>null</c> if no such image.
        /// </summary>
        public string Bild => zone.Bild;
        /// <summary>
        /// Indicates, whether this zone is marked as favorite by the user.
        /// </summary>
        public bool IsUserFavorite => isUserFavorite.Value;

        /// <summary>
        /// The localized title of the zone object.
        /// </summary>
        public string Titel => translation.Value?.Titel ?? string.Empty;
        /// <summary>
        /// The localized explanation about the zone object. This might contain details like when it is forbidden to enter this zone.
        /// </summary>
        public FormattedString Erklärung => FormattedString.Parse((translation.Value?.Erklärung).HarmonizeLineBreaks() ?? string.Empty);
        /// <summary>
        /// The date when zone object was taken into force for the first time.
        /// </summary>
        public DateTime InkraftSeit => zone.InkraftSeit;
        /// <summary>
        /// Title of the country.
        /// </summary>
        public string DisplayLand => Land.Titel;
        /// <summary>
        /// The only valid date of date when zone object was taken into force for the first time (formatted with current culture).
        /// </summary>
        public string DisplayDatum => InkraftSeit.ToString("d", languageManager.CurrentLanguage.Culture);

        /// <summary>
        /// Status descriptions for each <see cref="FahrzeugViewModel"/>, depending on <see cref="DateForEinfahrstatus"/>.
        /// </summary>
        public List<EinfahrstatusViewModel> Einfahrstatus => einfahrstatus.Value;
        /// <summary>
        /// Status description for the <see cref="FahrzeugViewModel"/> that <see cref="FahrzeugViewModel.IsActive"/>, depending on <see cref="DateForEinfahrstatus"/>.
        /// </summary>
        public EinfahrstatusViewModel EinfahrstatusFürAktivesFahrzeug => einfahrstatusFürAktivesFahrzeug.Value;

        /// <summary>
        /// The date that <see cref="Einfahrstatus"/> and <see cref="EinfahrstatusFürAktivesFahrzeug"/> will describe.
        /// </summary>
        public DateTime DateForEinfahrstatus
        {
            get { return dateForEinfahrstatus; }
            set
            {
                dateForEinfahrstatus = value;
                ResetEinfahrstatus();
            }
        }

        /// <summary>
        /// Air quality information for this zone.
        /// </summary>
        public LuftdatenListViewModel Luftdaten { get; private set; }

        /// <summary>
        /// Localized "Earlier" text to be displayed on the button that leads to an earlier date.
        /// </summary>
        public string PreviousDateText => languageManager.GetTranslatedString("statusapp.frueher");
        /// <summary>
        /// Localized "Later" text to be displayed on the button that leads to a later date.
        /// </summary>
        public string NextDateText => languageManager.GetTranslatedString("statusapp.spaeter");
        /// <summary>
        /// Localized title for the section with the status informations.
        /// </summary>
        public string EinfahrstatusSectionTitle => languageManager.GetTranslatedString("statusapp.statussection");
        /// <summary>
        /// Localized title for the section with the detail informations.
        /// </summary>
        public string DetailSectionTitle => languageManager.GetTranslatedString("statusapp.detailsection");
        /// <summary>
        /// Indicates, whether this zone object has an area that can be shown on map.
        /// </summary>
        public bool ShowOnMapEnabled => !string.IsNullOrEmpty(KML) || InPlanung;

        /// <summary>
        /// Indicates, whether inserting a date in calender, that is later than today, is allowed.
        /// </summary>
        public bool IsCalendarFutureAllowed
        {
            get
            {
                if (CommonServiceLocator.ServiceLocator.Current.GetInstance<IVersionHelper>().Edition == AppEdition.Flotte)
                    return true;
                else
                    return SettingsManager.GetInAppPurchaseStatus(CommonServiceLocator.ServiceLocator.Current.GetInstance<InAppProductsDefinition>().CalendarFuture);
            }
        }

        /// <summary>
        /// Localized title to be displayed when inserting a date in calender, that is later than today, is <b>not</b> allowed.
        /// </summary>
        public string CalendarFutureNotAllowedTitle => languageManager.GetTranslatedString("statusapp.kalenderZukunftVerboten.titel");
        /// <summary>
        /// Localized subtitle to be displayed when inserting a date in calender, that is later than today, is <b>not</b> allowed.
        /// </summary>
        public string CalendarFutureNotAllowedSubtitle => languageManager.GetTranslatedString("statusapp.kalenderZukunftVerboten.untertitel");

        /// <summary>
        /// Localized "OK" (confirmation) text.
        /// </summary>
        public string OkText => languageManager.GetTranslatedString("statusapp.ok");
        /// <summary>
        /// Localized "Cancel" (abort) text.
        /// </summary>
        public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");
        /// <summary>
        /// Localized "Today" (current day) text.
        /// </summary>
        public string HeuteText => languageManager.GetTranslatedString("statusapp.heute");
        /// <summary>
        /// Localized "Add to favorites" text.
        /// </summary>
        public string FavoritHinzufügenText => languageManager.GetTranslatedString("statusapp.favoriten.add");
        /// <summary>
        /// Localized "Remove from favorites" text.
        /// </summary>
        public string FavoritEntfernenText => languageManager.GetTranslatedString("statusapp.favoriten.remove");
        /// <summary>
        /// Localized "Show on map" text.
        /// </summary>
        public string AufKarteZeigenText => languageManager.GetTranslatedString("statusapp.showonmap");
        /// <summary>
        /// Localized "Loading air quality data" text.
        /// </summary>
        public string LuftdatenWerdenGeladenText => languageManager.GetTranslatedString("statusapp.luftdaten.laden");
        /// <summary>
        /// Localized copyright information if zone is of "Low emission zone" type.
        /// </summary>
        public string CopyrightText => languageManager.GetTranslatedString("statusapp.copyrighthinweis");

        private Lazy<ZoneViewModel> elternzone;
        private Lazy<ReadOnlyCollection<ZoneViewModel>> kinderzonen;
        private Lazy<LandViewModel> land;
        private Lazy<ReadOnlyCollection<PlaketteViewModel>> plaketten;
        private int fahrzeugeLastSaveCount;
        private int fahrzeugeLastFilterCount;
        private int subscriptionStatusChangeCount;
        private Lazy<List<EinfahrstatusViewModel>> einfahrstatus;
        private Lazy<EinfahrstatusViewModel> einfahrstatusFürAktivesFahrzeug;
        private Lazy<bool> isUserFavorite;
        private CancellationTokenSource luftdatenCts;

        internal ZoneViewModel(Zone zone)
        {
            this.zone = zone;
            ResetTranslation();
            InitializeFields();

            fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
            fahrzeugeLastFilterCount = FahrzeugRepository.FilterCount;
            subscriptionStatusChangeCount = CommonServiceLocator.ServiceLocator.Current.GetInstance<SubscriptionManager>()?.SubscriptionStatusChangeCount ?? 0;
            ResetEinfahrstatus();
        }

        /// <summary>
        /// Creates a new instance of <see cref="ZoneViewModel"/> that is based on the <see cref="Zone"/> specified by the <paramref name="zoneId"/> parameter.
        /// </summary>
        /// <param name="zoneId">ID of the zone that this instance should be based on.</param>
        public ZoneViewModel(int zoneId) : this(new ZoneRepository().GetById(zoneId)) { }

        private void InitializeFields()
        {
            elternzone = new Lazy<ZoneViewModel>(() =>
            {
                if (!zone.ElternzoneId.HasValue)
                    return null;
                using (var repZ = new ZoneRepository())
                {
                    return new ZoneViewModel(repZ.GetById(zone.ElternzoneId.Value));
                }
            });
            kinderzonen = new Lazy<ReadOnlyCollection<ZoneViewModel>>(() =>
            {
                using (var rep = new ZoneRepository())
                {
                    return new ReadOnlyCollection<ZoneViewModel>(rep.GetByElternzone(zone).Select((z) => new ZoneViewModel(z)).ToList());
                }
            });
            land = new Lazy<LandViewModel>(() =>
            {
                using (var repL = new LandRepository())
                {
                    return new LandViewModel(repL.GetById(zone.LandId));
                }
            });
            plaketten = new Lazy<ReadOnlyCollection<PlaketteViewModel>>(() =>
            {
                using (var repP = new PlaketteRepository())
                {
                    return new ReadOnlyCollection<PlaketteViewModel>(repP.GetByZone(zone).Select((p) => new PlaketteViewModel(p)).ToList());
                }
            });
            isUserFavorite = new Lazy<bool>(() =>
            {
                using (var rep = new ZoneLesezeichenRepository())
                {
                    return rep.GetByZone(Id) != null;
                }
            });
            Luftdaten = new LuftdatenListViewModel(zone.Id);
        }
        private void ResetEinfahrstatus()
        {
            viewsNotifiedAboutEinfahrstatusChanged.Clear();
            einfahrstatus = new Lazy<List<EinfahrstatusViewModel>>(() =>
            {
                using (var rep = new FahrzeugRepository())
                {
                    var meineFahrzeuge = rep.GetMeineFahrzeuge().Select((f) => new FahrzeugViewModel(f)).ToList();
                    var filterViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<FilterViewModel>();
                    filterViewModel.Initialize();
                    var filteredMeineFahrzeug = filterViewModel.ApplyFilter(meineFahrzeuge, true).SelectMany((s) => s.Items).ToList();
                    var aktivesFahrzeug = meineFahrzeuge.SingleOrDefault((f) => f.IsActive);
                    if (aktivesFahrzeug != null && !filteredMeineFahrzeug.Contains(aktivesFahrzeug))
                        filteredMeineFahrzeug.Insert(0, aktivesFahrzeug);
                    return filteredMeineFahrzeug.Select((f) => new EinfahrstatusViewModel(this, f, dateForEinfahrstatus)).ToList();
                }
            });
            einfahrstatusFürAktivesFahrzeug = new Lazy<EinfahrstatusViewModel>(() =>
            {
                using (var repF = new FahrzeugRepository())
                {
                    var activeFahrzeug = repF.GetActiveFahrzeug();
                    if (activeFahrzeug != null)
                        return new EinfahrstatusViewModel(this, new FahrzeugViewModel(activeFahrzeug), dateForEinfahrstatus);
                    else
                        return new EinfahrstatusViewModel(this, null, dateForEinfahrstatus);
                }
            });
        }
        /// <summary>
        /// Updates <see cref="Einfahrstatus"/> and <see cref="EinfahrstatusFürAktivesFahrzeug"/> caches if settings have changed since last cache update.
        /// </summary>
        /// <param name="queryingView">Indicates, which view tried to update the cache, in order to be included in a cache update for that view.</param>
        /// <returns>True, if an update was made; false, if not needed.</returns>
        public bool UpdateEinfahrstatusIfNeeded(string queryingView)
        {
            var subscriptionManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<SubscriptionManager>();
            if ((FahrzeugRepository.SaveCount != fahrzeugeLastSaveCount)
                || (FahrzeugRepository.FilterCount != fahrzeugeLastFilterCount)
                || (subscriptionStatusChangeCount != (subscriptionManager?.SubscriptionStatusChangeCount ?? 0)))
            {
                fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
                fahrzeugeLastFilterCount = FahrzeugRepository.FilterCount;
                subscriptionStatusChangeCount = subscriptionManager?.SubscriptionStatusChangeCount ?? 0;
                ResetEinfahrstatus();
            }
            if (!viewsNotifiedAboutEinfahrstatusChanged.Contains(queryingView))
            {
                viewsNotifiedAboutEinfahrstatusChanged.Add(queryingView);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the chache for title and explanation.
        /// </summary>
        public void ResetTranslation()
        {
            translation = new Lazy<ZoneTranslation>(() =>
            {
                using (var repZT = new ZoneTranslationRepository())
                {
                    return repZT.GetByZoneAndCurrentLanguage(zone);
                }
            });
        }

        /// <summary>
        /// Returns the Zonenmeldung for a given <see cref="FahrzeugViewModel"/> that are valid at the specified date.
        /// </summary>
        /// <param name="fahrzeug">The vehicle for which the return value is to be obtained. Must not be <c>null</c>.</param>
        /// <param name="forDate">The date for which the return value is to be obtained.</param>
        /// <returns>The <see cref="Zonenmeldung"/>; or <c>null</c> if vehicle has no Zonenmeldung for specified date.</returns>
        public ZonenmeldungZeitlichViewModel GetZonenmeldungForFahrzeugAtDate(FahrzeugViewModel fahrzeug, DateTime forDate)
        {
            if (fahrzeug == null)
                throw new ArgumentException("fahrzeug");

            var matchingPlaketten = Plaketten.Join(fahrzeug.Plaketten, (zoneP) => zoneP.Id, (fahrzeugP) => fahrzeugP.Id, (zoneP, fahrzeugP) => zoneP).ToList();
            PlaketteViewModel checkedPlakette;
            if (Plaketten.Count == 0)
                checkedPlakette = null;
            else if (matchingPlaketten.Count == 0)
                checkedPlakette = Plaketten.Where((p) => p.IsDefault).SingleOrDefault();
            else if (matchingPlaketten.Count == 1)
                checkedPlakette = matchingPlaketten.Single();
            else if (matchingPlaketten.Count(p => !p.IsDefault) == 1)
                checkedPlakette = matchingPlaketten.Single(p => !p.IsDefault);
            else
                checkedPlakette = matchingPlaketten.First();

            using (var rep = new ZonenmeldungZeitlichRepository())
            {
                var zonenmeldung = rep.GetByZoneAndPlaketteAndFahrzeugartAndDate(Id, checkedPlakette?.Id ?? 0, fahrzeug.FahrzeugartId, forDate);
                if (zonenmeldung == null)
                    return null;
                else
                    return new ZonenmeldungZeitlichViewModel(zonenmeldung);
            }
        }

        /// <summary>
        /// Returns the <b>newest</b> valid <see cref="Zonenvorwarnung"/> for this zone (represented by this view model).
        /// </summary>
        /// <param name="forDate">The date for which the return value is to be obtained.</param>
        /// <returns>The <see cref="Zonenvorwarnung"/>; or <c>null</c> if zone has no <see cref="Zonenvorwarnung"/> for specified date.</returns>
        public ZonenvorwarnungViewModel GetZonenvorwarnungAtDate(DateTime forDate)
        {
            using (var rep = new ZonenvorwarnungRepository())
            {
                var zvorw = rep.GetNewestByZoneAndElternzoneAndDate(Id, forDate);
                if (zvorw == null)
                    return null;
                else
                    return new ZonenvorwarnungViewModel(zvorw);
            }
        }

        public void AddToFavorites()
        {
            using (var rep = new ZoneLesezeichenRepository())
            {
                if (rep.GetByZone(Id) != null)
                    return;
                var zoneLesezeichen = new ZoneLesezeichen()
                {
                    ZoneId = Id,
                    AddedDate = DateTime.Now,
                };
                rep.Save(zoneLesezeichen);
            }
            isUserFavorite = new Lazy<bool>(() => true);
        }

        public void RemoveFromFavorites()
        {
            using (var rep = new ZoneLesezeichenRepository())
            {
                var zoneLesezeichen = rep.GetByZone(Id);
                if (zoneLesezeichen == null)
                    return;
                rep.Delete(zoneLesezeichen);
            }
            isUserFavorite = new Lazy<bool>(() => false);
        }

        /// <summary>
        /// Asynchronically fetches the air quality information according to date given in <see cref="DateForEinfahrstatus"/>.
        /// </summary>
        /// <returns>A <see cref="LuftdatenFetchResult"/> with the air quality data; or with a localized message if no data is available; or marked as cancelled.</returns>
        public async Task<LuftdatenFetchResult> GetLuftdatenAsync()
        {
            try
            {
                luftdatenCts?.Cancel();
                luftdatenCts = new CancellationTokenSource();
                return await Luftdaten.FetchLuftdatenAsync(dateForEinfahrstatus).ContinueWith<LuftdatenFetchResult>((task) =>
                {
                    switch (task.Result)
                    {
                        case FetchResult.Ok:
                            return new LuftdatenFetchResult()
                            {
                                Data = Luftdaten.Luftdaten
                            };
                        case FetchResult.NoInternet:
                            return new LuftdatenFetchResult()
                            {
                                NoData = true,
                                Message = languageManager.GetTranslatedString("statusapp.keinInternet")
                            };
                        case FetchResult.NoData:
                            return new LuftdatenFetchResult()
                            {
                                NoData = true,
                                Message = languageManager.GetTranslatedString("statusapp.luftdaten.leer")
                            };
                        default:
                            return new LuftdatenFetchResult()
                            {
                                NoData = true,
                                Message = languageManager.GetTranslatedString("statusapp.luftdaten.fehler")
                            };
                    }
                }, luftdatenCts.Token);
            }
            catch (TaskCanceledException)
            {
                return new LuftdatenFetchResult()
                {
                    Cancelled = true
                };
            }
        }
    }
}
