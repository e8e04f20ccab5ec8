/*
 * Works out which map zones to draw for the visible area and returns only the changes against what
 * is already on screen. Larger zones are drawn as polygons or circles built from decrypted, parsed
 * KML assets, and zones too small on screen become single markers; both kinds are cached per zone
 * id. ResetMap runs from the constructor and must run before any map move, because it loads the
 * zone list, the active vehicle and the change counters that NeedsResetMap later compares. The
 * shown lists and caches are shared between calls, and the throttler limits concurrent shape
 * building. The class also geocodes addresses over HTTP, computes a zoom region for a zone and
 * checks whether a zone is allowed for the current login.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Globals;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Helpers.Map;
using BrimeVo.Helpers.Security;
using BrimeVo.Models;
using BrimeVo.Services;
using ModernHttpClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrimeVo.ViewModels
{
    
    public class MapViewModel
    {
        /// <summary>
        /// Radius of the circle drawn for a planned zone that has no KML file.
        /// </summary>
        private const double InPlanungCircleRadius = 2000; //in meters
        private const int MeterToDegreeFactor = 25000;
        private const string GeocodingUrl = "https://www.maps-service.example/index.php?id=3913&q={0}&language={1}";
        
        /// <summary>
        /// Every loaded zone, used for lookups by id; the list below drops the excluded ids and is
        /// the one used for drawing.
        /// </summary>
        List<ZoneViewModel> alleZonen;
        List<ZoneViewModel> alleZonenToShowOnMap;
        /// <summary>
        /// What the caller currently displays; each map move replaces these lists, and the next
        /// move diffs against them.
        /// </summary>
        List<IMapOverlay> shownOverlays;
        List<MapMarker> shownMarkers;

        /// <summary>
        /// Snapshots of the change counters taken in ResetMap; NeedsResetMap compares live values
        /// against them.
        /// </summary>
        int fahrzeugeLastSaveCount;
        int subscriptionStatusChangeCount;

        /// <summary>
        /// Caps how many zones build overlays or markers at the same time.
        /// </summary>
        SemaphoreSlim throttler;

        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public Region InitialRegion => new Region(new Position(55.0D, 8.0D), new Span(33.5, 36));

        public string AddressPlaceholder => languageManager.GetTranslatedString("statusapp.adressePlatzhalter");

        public string KeinInternet => languageManager.GetTranslatedString("statusapp.keinInternet");

        /// <summary>
        /// Fire brigade edition always allows address search; other editions need the in-app
        /// purchase.
        /// </summary>
        public bool IsAddressSearchAllowed => ServiceLocator.Current.GetInstance<IVersionHelper>().Edition == AppEdition.Feuerwehr || SettingsManager.GetInAppPurchaseStatus(ServiceLocator.Current.GetInstance<InAppProductsDefinition>().AddressSearch);

        public string AddressSearchNotAllowedTitle => languageManager.GetTranslatedString("statusapp.adresssucheVerboten.titel");
        public string AddressSearchNotAllowedSubtitle => languageManager.GetTranslatedString("statusapp.adresssucheVerboten.untertitel");

        public string OkText => languageManager.GetTranslatedString("statusapp.ok");
        public string CancelText => languageManager.GetTranslatedString("statusapp.abbrechen");

        public string CopyrightText => languageManager.GetTranslatedString("statusapp.copyrighthinweis");

        public FahrzeugViewModel AktivesFahrzeug { get; private set; }

        public string InhaltNichtVerfügbarTitle => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.inhalt.titel");
        public string InhaltNichtVerfügbarMessageFleet => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.inhalt.erklaerung");

        // Cache dictionaries
        ConcurrentDictionary<int, List<IMapOverlay>> overlayCache = new ConcurrentDictionary<int, List<IMapOverlay>>();
        /// <summary>
        /// Both caches are keyed by zone id, and MapMovedToRegionAsync trims them to the zones in
        /// the current region.
        /// </summary>
        ConcurrentDictionary<int, MapMarker> markerCache = new ConcurrentDictionary<int, MapMarker>();

        // Decrypt cache
        ConcurrentDictionary<int, string> decryptedKmlDict = new ConcurrentDictionary<int, string>();

        public MapViewModel()
        {
            // With 4 minimum worker threads, for example, at most 8 zones are processed at once.
            ThreadPool.GetMinThreads(out var workerThreads, out var completionPortThreads);
            throttler = new SemaphoreSlim(workerThreads * 2);

            ResetMap();
        }

        /// <summary>
        /// Bounds grow by 5% of their span on each side; for example, a latitude range of 47.0 to
        /// 48.0 becomes 46.95 to 48.05, so zones just off screen are ready before they scroll in.
        /// </summary>
        public async Task<MapUpdateResult> MapMovedToRegionAsync(double latitudeMin, double latitudeMax, double longitudeMin, double longitudeMax, double screenHeight, double screenWidth)
        {
            // Expand region to show 5% of overlays outside of region
            var latitudeDelta = (latitudeMax - latitudeMin) * 0.05;
            var longitudeDelta = (longitudeMax - longitudeMin) * 0.05;
            latitudeMin -= latitudeDelta;
            latitudeMax += latitudeDelta;
            longitudeMin -= longitudeDelta;
            longitudeMax += longitudeDelta;

            var visibleAreaWidth = longitudeMax - longitudeMin;
            var visibleAreaHeight = latitudeMax - latitudeMin;

            // Bounding box overlap test; the inequalities are strict, so a zone that only touches
            // an edge of the region is skipped.
            var relevantZones = alleZonenToShowOnMap.Where(p => p.MaxLatitude > latitudeMin && p.MinLatitude < latitudeMax &&
                                                                p.MaxLongitude > longitudeMin && p.MinLongitude < longitudeMax)
                                                .ToList();

            // Find zones that are too small on screen, those we will show as small red/grey/green marker
            var minimalVisibleLengthDegree = Math.Min(visibleAreaWidth, visibleAreaHeight); //in Degree Länge
            var screenShorterSide = Math.Min(screenHeight, screenWidth);  //in pixels
            // Example: expanded bounds 1.1 by 0.8 degrees on an 800 by 400 pixel screen give 0.8 /
            // 400 = 0.002 degrees per pixel.
            var degreePerPixel = minimalVisibleLengthDegree / screenShorterSide;

            // Continuing the example, 40 pixels equal 0.08 degrees; a zone narrower than that in
            // both directions becomes a marker.
            var minOverlaySize = degreePerPixel * 40; // in Degree Size of object that is drawn as a marker

            // Planned zones are drawn as shapes only while 40 pixels cover no more than 0.08
            // degrees, the same span GetRegionByZone uses for them. Other zones need at least one
            // extent of minOverlaySize or more; at 0.08 degrees, a zone of 0.05 by 0.03 degrees
            // falls to the marker list.
            var zonenToShowAsPolygonInRegion = relevantZones.Where(z => z.InPlanung && 0.08 >= minOverlaySize ||
                                                                        !z.InPlanung && (z.MaxLatitude - z.MinLatitude >= minOverlaySize || z.MaxLongitude - z.MinLongitude >= minOverlaySize))
                                                            .ToList();
            // Every zone in the region that is not drawn as a shape gets a marker, so each
            // relevant zone appears exactly once.
            var zonenAsMarkerInRegion = relevantZones.Except(zonenToShowAsPolygonInRegion)
                                                     .ToList();

            // Create Overlays between the latitude and longitude bounds
            var overlayTasks = zonenToShowAsPolygonInRegion.Select(zone => GetMapOverlaysByZone(zone)).ToList();
            // All zone tasks start together, and the throttler decides how many run at once.
            var overlayResults = (await Task.WhenAll(overlayTasks)).ToList();
            var overlaysInRegion = overlayResults.SelectMany(result => result).ToList();

            // Remove overlays from cache that are not in region
            foreach (var cachedOverlayId in overlayCache.Keys.Except(overlayResults.Select(x => x.FirstOrDefault()?.ZoneId ?? Int32.MinValue)).ToList())
            {
                overlayCache.TryRemove(cachedOverlayId, out var _);
            }
            
            // Create markers for zones that are too small on screen
            var markersInRegion = (await Task.WhenAll(zonenAsMarkerInRegion.Select(zone => GetMapMarkerByZone(zone)))).ToList();

            // Remove markers from cache that are not in region
            foreach (var cachedMarkerId in markerCache.Keys.Except(markersInRegion.Select(x => x.ZoneId)).ToList())
            {
                markerCache.TryRemove(cachedMarkerId, out var _);
            }

            // Diff new overlays with displayed overlays
            var overlaysToRemove = shownOverlays.Except(overlaysInRegion).ToList();
            var overlaysToAdd = overlaysInRegion.Except(shownOverlays).ToList();

            // Diff new markers with displayed markers
            var markersToRemove = shownMarkers.Except(markersInRegion).ToList();
            var markersToAdd = markersInRegion.Except(shownMarkers).ToList();

            // Save current state
            shownOverlays = overlaysInRegion;
            shownMarkers = markersInRegion;

            return new MapUpdateResult
            {
                PolygonsToAdd = overlaysToAdd,
                PolygonsToRemove = overlaysToRemove,
                MarkersToAdd = markersToAdd,
                MarkersToRemove = markersToRemove,
            };
        }

        /// <summary>
        /// Reuses a cached overlay list when there is one; otherwise it works out the zone's status
        /// first, because the overlay colour is read from it.
        /// </summary>
        async Task<List<IMapOverlay>> GetMapOverlaysByZone(ZoneViewModel zone)
        {
            await throttler.WaitAsync();
            try
            {
                if (overlayCache.ContainsKey(zone.Id))
                {
                    return overlayCache[zone.Id];
                }

                // Must finish before the overlays are built, since StatusColor depends on the
                // status it sets.
                await zone.EinfahrstatusFürAktivesFahrzeug.DetermineEinfahrstatusAsync(false);

                var overlays = await CreateOverlaysForZoneAsync(zone);

                overlayCache[zone.Id] = overlays;

                return overlays;
            }
            finally
            {
                throttler.Release();
            }
        }

        /// <summary>
        /// Builds a marker the same way as the overlays: cache first, then status, then colour.
        /// </summary>
        async Task<MapMarker> GetMapMarkerByZone(ZoneViewModel zone)
        {
            await throttler.WaitAsync();
            try
            {
                if (markerCache.ContainsKey(zone.Id))
                {
                    return markerCache[zone.Id];
                }

                await zone.EinfahrstatusFürAktivesFahrzeug.DetermineEinfahrstatusAsync(false);

                var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
                var loginService = ServiceLocator.Current.GetInstance<LoginService>();

                DynamicColor color;
                if(zone.InPlanung)
                {
                    color = GlobalColors.EinfahrstatusInPlanung;
                }
                else
                {
                    // The comparison with false holds only when a login and its zone list exist
                    // and lack this zone. With no login or no list, the zone keeps its status
                    // colour.
                    if (versionHelper.Edition == AppEdition.Feuerwehr && loginService.CurrentLogin?.ErlaubteZonen?.Contains(zone.Id) == false)
                    {
                        color = GlobalColors.EinfahrstatusDisabled;
                    }
                    else
                    {
                        color = zone.EinfahrstatusFürAktivesFahrzeug.StatusColor;
                    }
                }
                
                // The marker sits at the centre of the zone's bounding box.
                var newMarker = new MapMarker(new Position((zone.MinLatitude + zone.MaxLatitude) / 2, (zone.MinLongitude + zone.MaxLongitude) / 2), zone.Titel, color, zone.Id);

                markerCache[zone.Id] = newMarker;

                return newMarker;
            }
            finally
            {
                throttler.Release();
            }
        }

        async Task<List<IMapOverlay>> CreateOverlaysForZoneAsync(ZoneViewModel zone)
        {
            // A planned zone without KML is drawn as a fixed-radius circle; any other zone without
            // KML gets no overlay.
            if (zone.InPlanung && string.IsNullOrEmpty(zone.KML))
                return new List<IMapOverlay> { new MapCircle { Color = GlobalColors.EinfahrstatusInPlanung.WithTransparency(80, 40), StrokeWidth = 1.5f, StrokeColor = GlobalColors.EinfahrstatusInPlanung, Center = new Position((zone.MinLatitude + zone.MaxLatitude) / 2, (zone.MinLongitude + zone.MaxLongitude) / 2), Radius = InPlanungCircleRadius, Title = zone.Titel, ZoneId = zone.Id } };

            if (string.IsNullOrEmpty(zone.KML))
                return new List<IMapOverlay>();

            // Coordinate text is parsed with a culture that uses a dot as the decimal separator.
            var culture = new System.Globalization.CultureInfo("en");

            string kmlContent;
            // Decrypted text is kept per zone id, and an empty result is stored too, so a failed
            // decryption is not tried again.
            if(decryptedKmlDict.ContainsKey(zone.Id))
            {
                kmlContent = decryptedKmlDict[zone.Id];
            }
            else
            {
                // Decrypt KML file and save to dictionary for later use, because decrypting is expensive
                kmlContent = await DecryptKmlAsync(zone);

                decryptedKmlDict[zone.Id] = kmlContent;
            }
            
            if (string.IsNullOrEmpty(kmlContent))
                return new List<IMapOverlay>();

            XElement rootElement;
            try
            {
                // Text that is not well-formed XML yields no overlays, while the decrypted text
                // stays cached.
                rootElement = XDocument.Parse(kmlContent).Root;
            }
            catch (System.Xml.XmlException)
            {
                return new List<IMapOverlay>();
            }

            // Polygons are looked for under Document, then Folder, then Placemark. The path
            // through MultiGeometry is used only when that direct path finds none.
            var placemarkElements = rootElement.Elements().Where(e => e.Name.LocalName == "Document").Elements().Where(e => e.Name.LocalName == "Folder").Elements().Where(e => e.Name.LocalName == "Placemark").Elements().Where(e => e.Name.LocalName == "Polygon");
            if (!placemarkElements.Any())
                placemarkElements = rootElement.Elements().Where(e => e.Name.LocalName == "Document").Elements().Where(e => e.Name.LocalName == "Folder").Elements().Where(e => e.Name.LocalName == "Placemark").Elements().Where(e => e.Name.LocalName == "MultiGeometry").Elements().Where(e => e.Name.LocalName == "Polygon");

            var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            var loginService = ServiceLocator.Current.GetInstance<LoginService>();

            DynamicColor color;
            if (versionHelper.Edition == AppEdition.Feuerwehr && loginService.CurrentLogin?.ErlaubteZonen?.Contains(zone.Id) == false)
            {
                color = GlobalColors.EinfahrstatusDisabled;
            }
            else
            {
                color = zone.EinfahrstatusFürAktivesFahrzeug.StatusColor;
            }

            var polygons = new List<IMapOverlay>();
            foreach (var ele in placemarkElements)
            {
                // Takes the first outer ring's coordinate text and splits it on spaces;
                // "8.1,55.2,0 8.2,55.3,0" gives two entries. First() throws if a polygon has no
                // outer coordinates.
                var outerBoundaryStr = ele.Elements().Where(e => e.Name.LocalName == "outerBoundaryIs").Elements().Where(e => e.Name.LocalName == "LinearRing").Elements().Where(e => e.Name.LocalName == "coordinates").Select(f => f.Value).First().Split(' ');

                // Produces one coordinate string array for each inner boundary.
                var innerBoundaryStr = ele.Elements().Where(e => e.Name.LocalName == "innerBoundaryIs")
                                              .Select((innerBoundary) => innerBoundary.Elements().Where(e => e.Name.LocalName == "LinearRing").Elements().Where(e => e.Name.LocalName == "coordinates").Select(f => f.Value).First().Split(' '));

                // KML lists longitude first, so index 1 is latitude; "8.1,55.2,0" becomes
                // Position(55.2, 8.1), and any altitude is ignored.
                var outerBoundaryPositions = outerBoundaryStr.Select(coord => new { orig = coord, splitC = coord.Split(',') })
                                                             .Select(a => new Position(double.Parse(a.splitC[1], culture), double.Parse(a.splitC[0], culture)))
                                                             .ToList();

                // Each hole is a lazy sequence, parsed when the overlay's Holes are enumerated.
                var innerHoles = innerBoundaryStr.Select(hole => hole.Select(coord => new { orig = coord, splitC = coord.Split(',') })
                                                                     .Select(a => new Position(double.Parse(a.splitC[1], culture), double.Parse(a.splitC[0], culture))))
                                                 .ToList();

                // The fill uses the status colour with transparency applied, and the stroke uses
                // the plain colour.
                var mapPolygon = new MapPolygon() { Color = color.WithTransparency(80, 40), StrokeWidth = 1.5f, StrokeColor = color, Coordinates = outerBoundaryPositions, Holes = innerHoles, Title = zone.Titel, ZoneId = zone.Id };
                
                polygons.Add(mapPolygon);
            }

            return polygons;
        }

        /// <summary>
        /// Reads the asset at kml/&lt;zone KML name&gt;. A missing asset returns an empty string. A
        /// CryptographicException is logged and also gives an empty string; other exceptions reach
        /// the caller.
        /// </summary>
        async Task<string> DecryptKmlAsync(ZoneViewModel zone)
        {
            var fileHelper = ServiceLocator.Current.GetInstance<IFileHelper>();

            var cipherFactory = ServiceLocator.Current.GetInstance<ICryptoCipherFactory>();

            var kmlFilePath = Path.Combine("kml", zone.KML);
            using (var kmlStream = fileHelper.GetAssetsStream(kmlFilePath))
            {
                if (kmlStream is null)
                    return string.Empty;

                using (var ms = new MemoryStream())
                {
                    try
                    {
                        await kmlStream.CopyToAsync(ms);
                        // Decryption needs the whole ciphertext, so the stream is first buffered
                        // into memory.
                        var encryptedBytes = ms.ToArray();
                        var cipher = cipherFactory.CreateKmlCipher();

                        var decryptedBytes = await cipher.DecryptAsync(encryptedBytes);

                        return Encoding.UTF8.GetString(decryptedBytes);
                    }
                    catch (CryptographicException exc)
                    {
                        ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(exc, null);
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when search is not allowed, when the response is an empty JSON object, or
        /// on any unexpected error, which is logged with the address and raw response. Network
        /// failures become NoInternetException so the caller can show the no-internet message.
        /// </summary>
        public async Task<GeocodingResult> GeocodeAddressAsync(string address)
        {
            if (!IsAddressSearchAllowed)
                return null;

            // The address is URL-encoded before it is inserted; the current language's culture
            // fills the second placeholder.
            var requestUrl = string.Format(GeocodingUrl, HttpUtility.UrlEncode(address), ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture);

            string responseStr = string.Empty;

            try
            {

                using (var httpClient = new HttpClient(new NativeMessageHandler()))
                using (var httpContent = (await httpClient.GetAsync(ServerUrl.Of(requestUrl)))
                                                          .Content)
                {
                    responseStr = await httpContent.ReadAsStringAsync();

                    var obj = JObject.Parse(responseStr);
                    if (obj.Count <= 0)
                        return null;

                    var displayName = obj["display_name"]?.Value<string>();

                    // Missing lat or lng values default to 0.
                    var centerPosition = new Position(obj["lat"]?.Value<double>() ?? 0, obj["lng"]?.Value<double>() ?? 0);
                    // The span is the viewport's northeast minus southwest; for example, latitudes
                    // 48.2 and 48.0 give 0.2. A missing viewport gives a zero span.
                    var span = new Span((obj["viewport"]?["northeast"]?["lat"]?.Value<double>() ?? 0) - (obj["viewport"]?["southwest"]?["lat"]?.Value<double>() ?? 0),
                                        (obj["viewport"]?["northeast"]?["lng"]?.Value<double>() ?? 0) - (obj["viewport"]?["southwest"]?["lng"]?.Value<double>() ?? 0));
                    var region = new Region(centerPosition, span);

                    return new GeocodingResult(displayName, region);
                }
            }
            catch (WebException)
            {
                throw new NoInternetException();
            }
            catch (HttpRequestException)
            {
                throw new NoInternetException();
            }
            catch (Exception exc)
            {
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(exc, new Dictionary<string, string> { { "Adresse", address }, { "Antwort", responseStr } });

                return null;
            }
        }

        /// <summary>
        /// True once vehicles have been saved or the subscription status has changed since the last
        /// ResetMap.
        /// </summary>
        public bool NeedsResetMap()
        {
            if (fahrzeugeLastSaveCount != FahrzeugRepository.SaveCount)
                return true;

            // A missing subscription manager counts as 0, the same fallback ResetMap stores.
            if (subscriptionStatusChangeCount != (ServiceLocator.Current.GetInstance<SubscriptionManager>()?.SubscriptionStatusChangeCount ?? 0))
                return true;

            return false;
        }

        public MapUpdateResult ResetMap()
        {
            // Counters are stored first, so NeedsResetMap returns false until the next change.
            fahrzeugeLastSaveCount = FahrzeugRepository.SaveCount;
            subscriptionStatusChangeCount = ServiceLocator.Current.GetInstance<SubscriptionManager>()?.SubscriptionStatusChangeCount ?? 0;

            // Holds the old shown lists before they are replaced, so the caller can remove
            // everything. On the first call from the constructor these are still null, and the
            // constructor discards the result.
            var retVal = new MapUpdateResult
            {
                PolygonsToRemove = shownOverlays,
                MarkersToRemove = shownMarkers
            };

            shownMarkers = new List<MapMarker>();
            shownOverlays = new List<IMapOverlay>();

            // Only the overlay and marker caches are replaced; decrypted KML text survives a
            // reset.
            overlayCache = new ConcurrentDictionary<int, List<IMapOverlay>>();
            markerCache = new ConcurrentDictionary<int, MapMarker>();

            using (var zoneRepository = new ZoneRepository())
            {
                alleZonen = zoneRepository.GetAll().Select(z => new ZoneViewModel(z)).ToList();

                    // These zone ids are left off the map but stay in alleZonen, so lookups by id
                    // still find them.
                    var ignorierteZonenIdList = new List<int>
                    {
                        754,
                        783,
                        792,
                        801,
                        810,
                        819,
                        828,
                        837,
                        846,
                        855,
                        864,
                        873,
                        882
                    };

                    alleZonenToShowOnMap = alleZonen.Where(z => !ignorierteZonenIdList.Contains(z.Id))
                                                    .ToList();
            }

            using (var fahrzeugRepository = new FahrzeugRepository())
            {
                // The active vehicle is reloaded here, and a vehicle save is one of the changes
                // that trigger a reset.
                AktivesFahrzeug = new FahrzeugViewModel(fahrzeugRepository.GetActiveFahrzeug());
            }

            return retVal;
        }

        public ZoneViewModel GetZoneByOverlay(IMapOverlay overlay)
        {
            // Single throws unless exactly one zone has the overlay's id.
            return alleZonen.Single(z => z.Id == overlay.ZoneId);
        }

        public ZoneViewModel GetZoneByMarker(MapMarker marker)
        {
            // A null marker returns null instead of throwing; an id with no match or several
            // matches still throws.
            if (marker == null)
                return null;

            return alleZonen.Single(z => z?.Id == marker.ZoneId);
        }

        public Region GetRegionByZone(int zoneId)
        {
            // An unknown id returns null; SingleOrDefault still throws if the id appears more than
            // once.
            var zoneViewModel = alleZonen.Where(z => z.Id == zoneId)
                                         .SingleOrDefault();

            if (zoneViewModel == null)
                return null;

            var position = new Position((zoneViewModel.MaxLatitude + zoneViewModel.MinLatitude) / 2, (zoneViewModel.MaxLongitude + zoneViewModel.MinLongitude) / 2);

            Span span;
            if (zoneViewModel.InPlanung)
            {
                // Planned zones use a fixed 0.08 degree span, the threshold at which they are
                // drawn as circles.
                span = new Span(0.08, 0.08);
            }
            else
            {
                // Adds 3% margin; for example, a zone 0.5 degrees tall gets a 0.515 degree span.
                span = new Span((zoneViewModel.MaxLatitude - zoneViewModel.MinLatitude) * 1.03, (zoneViewModel.MaxLongitude - zoneViewModel.MinLongitude) * 1.03);
            }

            return new Region(position, span);
        }

        public bool IstZoneErlaubt(ZoneViewModel zone)
        {
            var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            var loginService = ServiceLocator.Current.GetInstance<LoginService>();

            // The standard edition allows every zone. Other editions allow a zone only when a
            // login exists and its zone list contains the id, so a missing login or list counts as
            // not allowed.
            if (versionHelper.Edition != AppEdition.Standard && !(loginService.CurrentLogin?.ErlaubteZonen?.Contains(zone.Id) ?? false))
                return false;

            return true;
        }
    }
}
