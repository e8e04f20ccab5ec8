/*
 * Shows zones as polygons, circles and dot markers on a Google map, and loads them piece by piece
 * for the visible region. Tapping a zone lists it, and the user can open its detail screen; the
 * screen also offers address search and the device location. OnCreateView builds and caches the
 * view once. On the first WillShow the map is requested, and OnMapReady configures it, places the
 * camera, loads the first content and subscribes CameraIdle, so each later camera stop runs
 * UpdateMapAsync. UpdateMapAsync asks the view model for a diff and applies it through
 * markerDictionary and overlayDictionary. Those two dictionaries are also how clicks map back to
 * zones.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CommonServiceLocator;
using Com.Google.Maps.Android;
using FFImageLoading.Views;
using BrimeVo.Data.Translation;
using BrimeVo.Droid.Shared.Activities;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Droid.Shared.Views;
using BrimeVo.Globals;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Map;
using BrimeVo.Models;
using BrimeVo.ViewModels;
using BriroRo.Droid.Activities;
using Java.Lang;
using Org.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JavaObject = Java.Lang.Object;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace BriroRo.Droid.Fragments
{
    /// <summary>
    /// The map fragment. It receives the map through IOnMapReadyCallback and search text through
    /// the query listener.
    /// </summary>
    public class KartenViewFragment : VisibilityNotifyingSupportFragment, IOnMapReadyCallback, SearchView.IOnQueryTextListener, View.IOnFocusChangeListener
    {
        // Konstanten
        readonly int mapPaddingTop = 155;
        readonly int mapPaddingBottom = 100;

        /// <summary>
        /// Request code for the fine-location permission request; OnRequestPermissionsResult reacts
        /// only to this value.
        /// </summary>
        const int PermissionAccessFineLocationState = 1;
        /// <summary>
        /// Request code for ZoneDetailActivity; OnActivityResult refreshes vehicles and map when a
        /// result with this code comes back.
        /// </summary>
        const int ZoneDetailRequestCode = 100;

        // ViewModel
        MapViewModel viewModel;

        // View
        View rootView;
        MapView mapView;

        // GoogleMap-Instanzverwaltung
        GoogleMap googleMap;
        /// <summary>
        /// Links each view-model marker to the Google Maps marker drawn for it. RemoveMarkers finds
        /// map objects here by model key, and GoogleMap_MarkerClick looks up in reverse from a
        /// clicked marker to its model.
        /// </summary>
        Dictionary<MapMarker, Marker> markerDictionary = new Dictionary<MapMarker, Marker>();
        /// <summary>
        /// Links each view-model overlay to its drawn Polygon or Circle. PolygonHitTest scans all
        /// entries, so only objects registered here can be found by a tap.
        /// </summary>
        Dictionary<IMapOverlay, JavaObject> overlayDictionary = new Dictionary<IMapOverlay, JavaObject>();

        View overlayBackground;
        View overlay;
        ListView overlayListView;
        TextView overlayHeaderTextView;

        ImageView locationButton;
        ImageView initialRegionButton;

        ImageViewAsync aktuellesFahrzeugImageView;
        TextView aktuellesFahrzeugTextView;

        SearchView searchView;

        /// <summary>
        /// Makes the first-time setup in WillShow run once; later shows only call
        /// ReloadMapIfNeccessary.
        /// </summary>
        bool hasLoaded;
        /// <summary>
        /// Set as the last step of OnMapReady. Until then SetZoneToZoom only stores its zone id,
        /// and a repeated OnMapReady call returns at once.
        /// </summary>
        bool mapIsReady;
        /// <summary>
        /// Zone requested through SetZoneToZoom before the map was ready; OnMapReady zooms to it
        /// instead of the initial region and then clears it.
        /// </summary>
        int? zoneIdToZoom;

        /// <summary>
        /// Screen point of the most recent touch-up, recorded by the TouchableWrapper. The polygon
        /// click handler converts this point to coordinates and hit-tests all overlays at that
        /// spot.
        /// </summary>
        Point lastTouchedPoint;

        /// <summary>
        /// Marker of the last address search. At most one exists, because every new submit and
        /// every text change removes the previous one.
        /// </summary>
        Marker searchResultMarker;

        /// <summary>
        /// Returns the cached rootView on later calls, so inflation, view lookups and event
        /// subscriptions happen only once for this fragment instance. The inflated layout is placed
        /// inside a TouchableWrapper, and that wrapper is the root view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (rootView != null) return rootView;
            View view = inflater.Inflate(Resource.Layout.karte, container, false);

            // The wrapper reports where the finger was lifted, which the map's polygon click event
            // does not supply.
            var touchableWrapper = new TouchableWrapper(Activity);
            touchableWrapper.AddView(view);
            touchableWrapper.OnTouchUp += TouchableWrapper_OnTouchUp;

            rootView = touchableWrapper;

            viewModel = new MapViewModel();
            mapView = view.FindViewById<MapView>(Resource.Id.map);
            // MapView needs the fragment lifecycle forwarded to it; the matching OnResume,
            // OnPause, OnDestroy and OnLowMemory calls are in the overrides below.
            mapView.OnCreate(savedInstanceState);

            overlayBackground = view.FindViewById(Resource.Id.overlayBackground);
            // Tapping the dimmed background behind the zone list closes the list.
            overlayBackground.Click += (a, e) => HideOverlay();

            overlay = view.FindViewById<LinearLayout>(Resource.Id.overlay);
            overlayHeaderTextView = view.FindViewById<TextView>(Resource.Id.overlayHeaderTextView);
            overlayListView = view.FindViewById<ListView>(Resource.Id.overlayListView);
            overlayListView.ItemClick += OverlayListView_ItemClick;

            locationButton = view.FindViewById<ImageButton>(Resource.Id.locationButton);
            locationButton.Click += ShowLocationButton_Click;

            initialRegionButton = view.FindViewById<ImageButton>(Resource.Id.initialRegionButton);
            initialRegionButton.Click += ShowInitialRegionButton_Click;
            // Stays hidden until OnMapReady has finished its first content load.
            initialRegionButton.Visibility = ViewStates.Gone;

            TextView hinweisTextView = view.FindViewById<TextView>(Resource.Id.hinweisTextView);
            hinweisTextView.Text = viewModel.CopyrightText;
            hinweisTextView.Click += HinweisTextView_Click;
            hinweisTextView.PaintFlags |= PaintFlags.UnderlineText;

            // Aktuelles Fahrzeug
            aktuellesFahrzeugTextView = view.FindViewById<TextView>(Resource.Id.aktuellesFahrzeugTextView);
            aktuellesFahrzeugImageView = view.FindViewById<ImageViewAsync>(Resource.Id.aktuellesFahrzeugImageView);

            // The search view reports submits and text changes to this fragment. Focus is cleared
            // so the field does not start focused.
            searchView = view.FindViewById<SearchView>(Resource.Id.searchView);
            searchView.SetOnQueryTextListener(this);
            searchView.SetOnQueryTextFocusChangeListener(this);
            searchView.SetIconifiedByDefault(false);
            searchView.SubmitButtonEnabled = true;
            searchView.Iconified = true;
            searchView.QueryHint = viewModel.AddressPlaceholder;
            searchView.ClearFocus();

            // The close button clears focus and empties the query without submitting it.
            var closeButton = searchView.FindViewById<ImageView>(Resource.Id.search_close_btn);
            closeButton.Click += (a, e) =>
            {
                searchView.ClearFocus();
                searchView.SetQuery("", false);
            };

            return touchableWrapper;
        }

        private void HinweisTextView_Click(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the hosting activity does not implement
            // IRechtlicherHinweisDelegate.
            var hinweisDelegate = (IRechtlicherHinweisDelegate)Activity;
            hinweisDelegate.ShowDialogOnMap();
        }

        private void ShowInitialRegionButton_Click(object sender, EventArgs e)
        {
            ShowInitialRegion();
        }

        private void ShowLocationButton_Click(object sender, EventArgs e)
        {
            // Uses only cached fixes and starts no location updates. If no enabled provider has a
            // fix, the tap does nothing; otherwise the camera animates to zoom level 14 there.
            Android.Locations.LocationManager locationManager = (Android.Locations.LocationManager)Activity.GetSystemService(Context.LocationService);
            Location myLocation = GetLastKnownLocation(locationManager);
            if (myLocation == null)
                return;

            googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(myLocation.Latitude, myLocation.Longitude), 14));
        }

        /// <summary>
        /// Picks the cached fix with the smallest Accuracy value (accuracy radius in metres) across
        /// all enabled providers. For example, a gps fix at 12 m beats a network fix at 40 m. The
        /// age of a fix plays no part. Returns null when there are no enabled providers or none has
        /// a fix.
        /// </summary>
        private Location GetLastKnownLocation(Android.Locations.LocationManager locationManager)
        {
            IList<string> providers = locationManager.GetProviders(enabledOnly: true);
            Location bestLocation = null;
            foreach (var provider in providers)
            {
                Location l = locationManager.GetLastKnownLocation(provider);
                if (l == null)
                {
                    continue;
                }
                if (bestLocation == null || l.Accuracy < bestLocation.Accuracy)
                {
                    bestLocation = l;
                }
            }
            return bestLocation;
        }

        void TouchableWrapper_OnTouchUp(object sender, ClickEventArgs e)
        {
            lastTouchedPoint = e.Point;
        }

        /// <summary>
        /// Moves the camera so the tapped point lands below the list panel, then fills and shows
        /// the list. The camera centre goes 260 pixels' worth of latitude north of the point, so
        /// the point appears 260 px below the centre. Example: a visible span of 0.1° over 1000
        /// usable pixels gives 0.0001° per pixel and an offset of 0.026°.
        /// </summary>
        void ShowOverlay(List<ZoneViewModel> zonen, LatLng point)
        {
            double latDegreePerPixel = ((googleMap.Projection.VisibleRegion.LatLngBounds.Northeast.Latitude - googleMap.Projection.VisibleRegion.LatLngBounds.Southwest.Latitude) / (mapView.Height - mapPaddingTop - mapPaddingBottom));
            double latOffset = latDegreePerPixel * 260;
            double lat = point.Latitude + latOffset;
            double lon = point.Longitude;

            // 200 ms animation with no completion callback.
            googleMap.AnimateCamera(CameraUpdateFactory.NewLatLng(new LatLng(lat, lon)), 200, null);

            // The adapter receives the view model's permission check, so rows for zones that are
            // not allowed are drawn dimmed.
            overlayListView.Adapter = new MapZoneAdapter(Activity, zonen, (z) => viewModel.IstZoneErlaubt(z));
            overlay.Visibility = overlayBackground.Visibility = ViewStates.Visible;
            // The header text comes from a plural translation keyed by the number of zones listed.
            overlayHeaderTextView.Text = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedPluralString("statusapp.zonenanort", zonen.Count);
        }

        void HideOverlay()
        {
            overlay.Visibility = overlayBackground.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Runs whenever the fragment is about to become visible. The first time, it resets
        /// view-model map state if needed, shows the active vehicle and requests the map;
        /// GetMapAsync later calls OnMapReady. After that, each show only reloads when the view
        /// model reports a reset is needed.
        /// </summary>
        protected override void WillShow()
        {
            if (!hasLoaded)
            {
                if (viewModel.NeedsResetMap())
                {
                    viewModel.ResetMap();
                }

                // Aktuelles Fahrzeug
                aktuellesFahrzeugTextView.Text = viewModel.AktivesFahrzeug?.Name;
                var fahrzeugbild = viewModel.AktivesFahrzeug?.Fahrzeugart?.Bild;
                // A null or empty image path shows the placeholder drawable instead of loading a
                // file.
                if (string.IsNullOrEmpty(fahrzeugbild))
                {
                    aktuellesFahrzeugImageView.SetImageResource(Resource.Drawable.Zone_Platzhalter);
                }
                else
                {
                    ImageHelper.LoadFromFileIntoView(fahrzeugbild, aktuellesFahrzeugImageView);
                }

                mapView.GetMapAsync(this);

                hasLoaded = true;
            }
            else
            {
                ReloadMapIfNeccessary();
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Coming back from the zone detail screen, whatever the resultCode, the vehicle list
            // is refreshed when the host is a MainActivity, and the map reloads if needed. Other
            // request codes go to the base class.
            if (requestCode == ZoneDetailRequestCode) // Indikator, vom Detailbildschirm der Einfahrterlaubnis zurück kommend
            {
                var mainActivity = Activity as MainActivity;
                if (mainActivity != null)
                {
                    mainActivity.RefreshFahrzeugeList();
                }
                ReloadMapIfNeccessary();
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and its exceptions are not returned to them. When
        /// the view model requires a reset, it hides the zone list and removes the map objects
        /// named in the reset result. It then starts both dictionaries empty and reloads the
        /// visible region. If the map is not ready yet, UpdateMapAsync returns without doing
        /// anything.
        /// </summary>
        public async void ReloadMapIfNeccessary()
        {
            if (viewModel.NeedsResetMap())
            {
                HideOverlay();

                var updateResult = viewModel.ResetMap();

                // Removal must come before the dictionaries are replaced, because RemoveMarkers
                // and RemoveOverlays find the drawn objects through them.
                RemoveMarkers(updateResult.MarkersToRemove);
                RemoveOverlays(updateResult.PolygonsToRemove);

                markerDictionary = new Dictionary<MapMarker, Marker>();
                overlayDictionary = new Dictionary<IMapOverlay, JavaObject>();

                // Aktuelles Fahrzeug
                aktuellesFahrzeugTextView.Text = viewModel.AktivesFahrzeug?.Name;
                // Same vehicle name and image steps as in WillShow.
                var fahrzeugbild = viewModel.AktivesFahrzeug?.Fahrzeugart?.Bild;
                if (string.IsNullOrEmpty(fahrzeugbild))
                {
                    aktuellesFahrzeugImageView.SetImageResource(Resource.Drawable.Zone_Platzhalter);
                }
                else
                {
                    ImageHelper.LoadFromFileIntoView(fahrzeugbild, aktuellesFahrzeugImageView);
                }

                await UpdateMapAsync();
            }
        }

        /// <summary>
        /// Three cases. If permission is granted, location is enabled at once. If it is missing and
        /// Android asks for no rationale, the system dialog is requested and the answer arrives in
        /// OnRequestPermissionsResult. If a rationale would be required, which happens after an
        /// earlier refusal, location is turned off without asking again.
        /// </summary>
        void CheckLocationPermission()
        {
            var checkResult = Activity.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation);
            bool explanationRequired = ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation);

            if (checkResult == Permission.Granted)
            {
                EnableLocationFeature();
            }
            else if (!explanationRequired)
            {
                RequestPermissions(new[] { Android.Manifest.Permission.AccessFineLocation }, PermissionAccessFineLocationState);
            }
            else
            {
                DisableLocationFeature();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            try
            {
                switch (requestCode)
                {
                    case PermissionAccessFineLocationState:
                        {
                            // An empty grantResults array, as for a request the user cancels,
                            // counts as a refusal.
                            if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                            {
                                EnableLocationFeature();
                            }
                            else
                            {
                                DisableLocationFeature();
                            }
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and swallowed, so the permission callback never throws.
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e);
            }
        }

        /// <summary>
        /// Hides this screen's own location button and turns off the map's location layer. Setting
        /// MyLocationEnabled can raise a RuntimeException when permission is missing; that
        /// exception is logged.
        /// </summary>
        private void DisableLocationFeature()
        {
            locationButton.Visibility = ViewStates.Gone;

            try
            {
                if (googleMap.MyLocationEnabled)
                {
                    // Hier muss der besondere "My Location"-Button von Android ausgeblendet werden
                    googleMap.MyLocationEnabled = false;
                }
            }
            catch (Java.Lang.RuntimeException e)
            {
                // An exception here is raised when permission to use location was not granted.
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e);
            }
        }

        /// <summary>
        /// Only called after permission is confirmed. The built-in location button is switched off
        /// in OnMapReady, so locationButton is the only control for jumping to the user's position.
        /// </summary>
        private void EnableLocationFeature()
        {
            locationButton.Visibility = ViewStates.Visible;

            googleMap.MyLocationEnabled = true;
        }

        /// <summary>
        /// Zooms to a zone's region right away once the map is ready; before that, it stores the id
        /// for OnMapReady. Exceptions are logged and then rethrown to the caller.
        /// </summary>
        public void SetZoneToZoom(int zoneId)
        {
            try
            {
                if (mapIsReady)
                {
                    // Ladessymbol einblenden
                    SetMapLoading(true);

                    var region = viewModel.GetRegionByZone(zoneId);

                    // The region is a centre plus a span, so the corners are centre ± half the
                    // span. Example: centre 48.0/11.0 with span 0.2/0.4 gives southwest 47.9/10.8
                    // and northeast 48.1/11.2. The bounds are fitted with 0 extra padding.
                    var sw = new LatLng(region.Center.Latitude - region.Span.LatitudeDelta / 2.0f, region.Center.Longitude - region.Span.LongitudeDelta / 2.0f);
                    var ne = new LatLng(region.Center.Latitude + region.Span.LatitudeDelta / 2.0f, region.Center.Longitude + region.Span.LongitudeDelta / 2.0f);
                    var zoneAtRegion = new LatLngBounds(sw, ne);
                    googleMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(zoneAtRegion, 0));

                    // Ladessymbol ausblenden
                    SetMapLoading(false);
                }
                else
                {
                    zoneIdToZoom = zoneId;
                }
            }
            catch (System.Exception e)
            {
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e);

                throw;
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Lets this fragment take part in options-menu callbacks.
            HasOptionsMenu = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Null-conditional because mapView is only assigned in OnCreateView.
            mapView?.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            mapView?.OnPause();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            mapView?.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            mapView?.OnLowMemory();
        }

        /// <summary>
        /// async void map callback, guarded so repeated calls do nothing. Gestures stay off during
        /// setup and are turned back on only after the first content load. CameraIdle is subscribed
        /// only after that load, so from then on each camera stop triggers UpdateMapAsync. The
        /// loading indicator shown here is hidden by the closing call in UpdateMapAsync.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            if (mapIsReady)
                return;

            // Ladesymbol einblenden
            SetMapLoading(true);

            GoogleMapOptions mapOptions = new GoogleMapOptions();
            this.googleMap = googleMap;
            this.googleMap.UiSettings.SetAllGesturesEnabled(false);
            // The padding applies to camera fitting and map controls; UpdateMapAsync and
            // ShowOverlay allow for the same pixel values.
            this.googleMap.SetPadding(0, mapPaddingTop, 0, mapPaddingBottom);
            this.googleMap.UiSettings.MyLocationButtonEnabled = false; // Hier wird der besondere Android-Button ausgeblendet!
            this.googleMap.UiSettings.ZoomControlsEnabled = false;
            this.googleMap.UiSettings.CompassEnabled = true;
            this.googleMap.MarkerClick += GoogleMap_MarkerClick;
            this.googleMap.PolygonClick += GoogleMap_PolygonClick;

            // A zone requested before the map was ready takes priority over the initial region,
            // and the request is consumed here.
            if (zoneIdToZoom.HasValue)
            {
                var region = viewModel.GetRegionByZone(zoneIdToZoom.Value);

                var sw = new LatLng(region.Center.Latitude - region.Span.LatitudeDelta / 2.0f, region.Center.Longitude - region.Span.LongitudeDelta / 2.0f);
                var ne = new LatLng(region.Center.Latitude + region.Span.LatitudeDelta / 2.0f, region.Center.Longitude + region.Span.LongitudeDelta / 2.0f);
                var zoneAtRegion = new LatLngBounds(sw, ne);
                this.googleMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(zoneAtRegion, 0));

                zoneIdToZoom = null;
            }
            else
            {
                ShowInitialRegion();
            }

            // Needs googleMap set, because enabling or disabling location touches the map.
            CheckLocationPermission();

            await UpdateMapAsync();

            initialRegionButton.Visibility = ViewStates.Visible;

            this.googleMap.CameraIdle += GoogleMap_CameraIdleAsync;

            this.googleMap.UiSettings.SetAllGesturesEnabled(true);

            mapIsReady = true;
        }

        /// <summary>
        /// Fits the camera to the view model's initial region, with corners computed as centre ±
        /// half span, the same way as in SetZoneToZoom. It jumps without animation. Callers are
        /// OnMapReady and the initial-region button.
        /// </summary>
        private void ShowInitialRegion()
        {
            var sw = new LatLng(viewModel.InitialRegion.Center.Latitude - viewModel.InitialRegion.Span.LatitudeDelta / 2.0f, viewModel.InitialRegion.Center.Longitude - viewModel.InitialRegion.Span.LongitudeDelta / 2.0f);
            var ne = new LatLng(viewModel.InitialRegion.Center.Latitude + viewModel.InitialRegion.Span.LatitudeDelta / 2.0f, viewModel.InitialRegion.Center.Longitude + viewModel.InitialRegion.Span.LongitudeDelta / 2.0f);
            var initialRegion = new LatLngBounds(sw, ne);
            googleMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(initialRegion, 0));
        }

        /// <summary>
        /// The clicked polygon from the event is not used. The last touch-up point is converted to
        /// coordinates and tested against every overlay, so all overlapping polygons and circles at
        /// that spot are listed together. Nothing is shown when no overlay contains the point.
        /// </summary>
        void GoogleMap_PolygonClick(object sender, GoogleMap.PolygonClickEventArgs e)
        {
            LatLng point = googleMap.Projection.FromScreenLocation(lastTouchedPoint);
            var hit = PolygonHitTest(point).ToList();

            if (hit.Count > 0)
            {
                var zonen = hit.Select(p => viewModel.GetZoneByOverlay(p)).ToList();
                ShowOverlay(zonen, point);
            }
        }

        /// <summary>
        /// Lazily yields the keys of overlays that contain the point. The caller materialises the
        /// result with ToList while the dictionary is unchanged. Polygons are tested with PolyUtil
        /// against their outer points and geodesic flag; circles with IsPointInCircle.
        /// </summary>
        IEnumerable<IMapOverlay> PolygonHitTest(LatLng point)
        {
            foreach (var kvp in overlayDictionary)
            {
                JavaObject obj = kvp.Value;
                if (obj is Polygon polygon)
                {
                    bool contains = PolyUtil.ContainsLocation(point, polygon.Points, polygon.Geodesic);
                    if (contains)
                    {
                        yield return kvp.Key;
                    }
                }
                else if (obj is Circle circle)
                {
                    bool contains = IsPointInCircle(point, circle);
                    if (contains)
                    {
                        yield return kvp.Key;
                    }
                }
            }
        }

        /// <summary>
        /// Flat-earth approximation that takes 111 km per degree of latitude and scales longitude
        /// degrees by the cosine of the centre latitude. The distance in km is compared with the
        /// radius, converted from metres. Example: centre at 60°N, point 0.01° east gives cos 60° =
        /// 0.5, so 55.5 km/degree and 0.555 km; a 600 m radius is 0.6 km, so the point is inside.
        /// </summary>
        bool IsPointInCircle(LatLng point, Circle circle)
        {
            var kilometresPerDegree = 111;
            var kilometresPerLongitudeDegree = System.Math.Cos(System.Math.PI * circle.Center.Latitude / 180.0) * kilometresPerDegree;
            var longitudeDistance = System.Math.Abs(circle.Center.Longitude - point.Longitude) * kilometresPerLongitudeDegree;
            var latDistance = System.Math.Abs(circle.Center.Latitude - point.Latitude) * kilometresPerDegree;
            var distance = System.Math.Sqrt(longitudeDistance * longitudeDistance + latDistance * latDistance);
            return (distance <= circle.Radius / 1000.0);
        }

        void GoogleMap_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            // Reverse lookup by value, a linear scan. A marker not in the dictionary, such as the
            // search result marker, yields a null key and is ignored. SingleOrDefault throws if
            // two entries hold the same marker.
            var marker = markerDictionary.SingleOrDefault(kvp => kvp.Value.Equals(e.Marker)).Key;
            if (marker != null)
            {
                var zone = viewModel.GetZoneByMarker(marker);
                var zonen = new List<ZoneViewModel>();
                zonen.Add(zone);
                ShowOverlay(zonen, e.Marker.Position);
            }
        }

        /// <summary>
        /// Runs after every camera stop once OnMapReady has subscribed it; async void, so
        /// overlapping updates are not serialised here.
        /// </summary>
        async void GoogleMap_CameraIdleAsync(object sender, EventArgs e)
        {
            await UpdateMapAsync();
        }

        /// <summary>
        /// Asks the view model what to add or remove for the visible region and applies that diff;
        /// before the map exists it does nothing. The region's south and north edges are extended
        /// by the padding heights converted to degrees, so content under the padded strips is
        /// requested too. Example: bounds 48.0–48.1 on a 1255 px view give 1000 usable px and
        /// 0.0001°/px, so the request covers 47.99–48.1155.
        /// </summary>
        async Task UpdateMapAsync()
        {
            if (googleMap == null) return;

            // Ladesymbol einblenden
            SetMapLoading(true);

            var projection = googleMap.Projection;
            var bounds = projection.VisibleRegion.LatLngBounds;

            double southLat = bounds.Southwest.Latitude;
            double northLat = bounds.Northeast.Latitude;

            double westLon = bounds.Southwest.Longitude;
            double eastLon = bounds.Northeast.Longitude;

            // Plus Höhe (LED-Display) in Grad

            double latDegreePerPixel = ((bounds.Northeast.Latitude - bounds.Southwest.Latitude) / (mapView.Height - mapPaddingBottom - mapPaddingTop));
            double latOffsetBottomDegrees = mapPaddingBottom * latDegreePerPixel;
            double latOffsetTopDegrees = mapPaddingTop * latDegreePerPixel;

            southLat -= latOffsetBottomDegrees;
            northLat += latOffsetTopDegrees;

            // The view size is passed on divided by four.
            int mapHeight = mapView.Height / 4;
            int mapWidth = mapView.Width / 4;

            var updateResult = await viewModel.MapMovedToRegionAsync(southLat, northLat, westLon, eastLon, mapHeight, mapWidth);

            // Removals run before additions, for overlays and then for markers.
            RemoveOverlays(updateResult.PolygonsToRemove);
            AddOverlays(updateResult.PolygonsToAdd);
            RemoveMarkers(updateResult.MarkersToRemove);
            AddMarkers(updateResult.MarkersToAdd);

            // Ladesymbol wieder verstecken
            SetMapLoading(false);
        }

        /// <summary>
        /// Draws each marker as a filled dot whose radius is 6 dp rounded to pixels, centred in a
        /// square bitmap twice that size. Example: density 2.625 gives 15.75, rounded to 16, so a
        /// 32×32 bitmap with a radius-16 circle in FillColor. The new map marker is stored under
        /// its model key.
        /// </summary>
        void AddMarkers(IEnumerable<MapMarker> markersToAdd)
        {
            var size = System.Convert.ToInt32(System.Math.Round(Android.App.Application.Context.Resources.DisplayMetrics.Density * 6));
            foreach (MapMarker mapMarker in markersToAdd)
            {
                var resizedBitmap = Bitmap.CreateBitmap(size * 2, size * 2, Bitmap.Config.Argb8888);

                var canvas = new Canvas(resizedBitmap);
                var paint = new Paint();
                paint.Color = mapMarker.FillColor.ToAndroidColor();
                canvas.DrawCircle(size, size, size, paint);

                var bitmapDescriptor = BitmapDescriptorFactory.FromBitmap(resizedBitmap);

                var marker = googleMap.AddMarker(new MarkerOptions()
                    .SetPosition(new LatLng(mapMarker.Coordinates.Latitude, mapMarker.Coordinates.Longitude))
                    .SetTitle(mapMarker.Title)
                    .SetIcon(bitmapDescriptor));

                markerDictionary[mapMarker] = marker;
            }
        }

        /// <summary>
        /// Keys that were never added are skipped; found markers come off the map first and then
        /// out of the dictionary.
        /// </summary>
        void RemoveMarkers(IEnumerable<MapMarker> markersToRemove)
        {
            foreach (var toRemove in markersToRemove)
            {
                markerDictionary.TryGetValue(toRemove, out var marker);
                if (marker != null)
                {
                    marker.Remove();
                    markerDictionary.Remove(toRemove);
                }
            }
        }

        void AddOverlays(IEnumerable<IMapOverlay> overlaysToAdd)
        {
            foreach (var overlay in overlaysToAdd)
            {
                AddOverlay(overlay);
            }
        }

        /// <summary>
        /// Only MapPolygon and MapCircle are drawn; any other IMapOverlay type adds nothing and is
        /// absent from the hit test.
        /// </summary>
        void AddOverlay(IMapOverlay overlay)
        {
            if (overlay is MapPolygon mapPolygon)
            {
                AddPolygon(mapPolygon);
            }
            else if (overlay is MapCircle mapCircle)
            {
                AddCircle(mapCircle);
            }
        }

        /// <summary>
        /// Builds the outer ring from Coordinates and adds each hole, when Holes is not null, as an
        /// AndroidListWrapper of converted points. Colours and stroke are set on the created
        /// polygon, which is then registered for removal and hit testing.
        /// </summary>
        void AddPolygon(MapPolygon polygon)
        {
            var options = new PolygonOptions();
            options.Add(polygon.Coordinates.Select(p => new LatLng(p.Latitude, p.Longitude)).ToArray());
            options.Clickable(true);

            if (polygon.Holes != null)
            {
                var holes = polygon.Holes.Select(h => h.Select(p => new LatLng(p.Latitude, p.Longitude)).ToList()).ToList();
                foreach (var hole in holes)
                {
                    options.AddHole(new AndroidListWrapper<LatLng>(hole));
                }
            }

            var clickablePolygon = googleMap.AddPolygon(options);
            clickablePolygon.FillColor = (int)polygon.Color.ToAndroidColor();
            clickablePolygon.StrokeColor = (int)polygon.StrokeColor.ToAndroidColor();
            clickablePolygon.StrokeWidth = polygon.StrokeWidth;
            clickablePolygon.Clickable = true;

            overlayDictionary[polygon] = clickablePolygon;
        }

        /// <summary>
        /// Radius is in metres, which is why IsPointInCircle divides it by 1000 to compare
        /// kilometres.
        /// </summary>
        void AddCircle(MapCircle circle)
        {
            var options = new CircleOptions();
            options.InvokeCenter(new LatLng(circle.Center.Latitude, circle.Center.Longitude));

            options.InvokeRadius(circle.Radius);
            options.Clickable(true); // ACHTUNG: Diese Einstellung kann scheinbar nicht nachträglich gesetzt/geändert werden!
            var clickableCircle = googleMap.AddCircle(options);
            clickableCircle.FillColor = (int)circle.Color.ToAndroidColor();
            clickableCircle.StrokeColor = (int)circle.StrokeColor.ToAndroidColor();
            clickableCircle.StrokeWidth = circle.StrokeWidth;

            clickableCircle.Clickable = true;

            overlayDictionary[circle] = clickableCircle;
        }

        void RemoveOverlays(IEnumerable<IMapOverlay> overlaysToRemove)
        {
            foreach (var toRemove in overlaysToRemove)
            {
                RemoveOverlay(toRemove);
            }
        }

        /// <summary>
        /// Keys not found in the dictionary are ignored. Only Polygon and Circle values are removed
        /// from both the map and the dictionary.
        /// </summary>
        private void RemoveOverlay(IMapOverlay mapOverlay)
        {
            overlayDictionary.TryGetValue(mapOverlay, out var mapObject);
            if (mapObject != null)
            {
                if (mapObject is Polygon polygon)
                {
                    polygon.Remove();
                    overlayDictionary.Remove(mapOverlay);
                }
                else if (mapObject is Circle circle)
                {
                    circle.Remove();
                    overlayDictionary.Remove(mapOverlay);
                }
            }
        }

        void OverlayListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Rows come from MapZoneAdapter, so the tapped position maps directly to the zone at
            // that list index.
            var listView = (ListView)sender;

            if (listView.Adapter is MapZoneAdapter adapter)
            {
                var zone = adapter[e.Position];

                // Zones that are not allowed show an alert with only an OK button. Allowed zones
                // open the detail screen with the zone id, and its result comes back through
                // ZoneDetailRequestCode.
                if (!viewModel.IstZoneErlaubt(zone))
                {
                    var builder = new AlertDialog.Builder(Activity);
                    AlertDialog alert;
                    builder.SetPositiveButton(viewModel.OkText, (EventHandler<DialogClickEventArgs>)null);
                    alert = builder.Create();
                    alert.SetTitle(viewModel.InhaltNichtVerfügbarTitle);
                    alert.SetMessage(viewModel.InhaltNichtVerfügbarMessageFleet);
                    alert.Show();
                }
                else
                {
                    var intent = new Intent(Activity, typeof(ZoneDetailActivity));
                    intent.PutExtra(IntentManager.ZoneId, zone.Id);
                    StartActivityForResult(intent, ZoneDetailRequestCode);
                }
            }
        }

        public bool OnQueryTextChange(string newText)
        {
            // Any edit to the query, including clearing it, removes the previous search marker;
            // returning true marks the change as handled.
            RemoveSearchResult();

            return true;
        }

        /// <summary>
        /// Returns false without searching when address search is not allowed. Otherwise it starts
        /// geocoding and returns false at once, without waiting. Two continuations run on the UI
        /// context: one on success and one on fault. A cancelled task runs neither.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            if (!viewModel.IsAddressSearchAllowed)
            {
                return false;
            }

            RemoveSearchResult();

            var geocodeTask = viewModel.GeocodeAddressAsync(query);
            geocodeTask.ContinueWith((task) => {
                // Result does not block here, because this continuation runs only after successful
                // completion. A null result means no match and leaves the map unchanged; a match
                // gets a marker and a jump to zoom 13.
                var result = task.Result;
                if (result != null)
                {
                    searchResultMarker = googleMap.AddMarker(new MarkerOptions()
                        .SetPosition(new LatLng(result.Region.Center.Latitude, result.Region.Center.Longitude))
                        .SetTitle(result.DisplayName));

                    googleMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(result.Region.Center.Latitude, result.Region.Center.Longitude), 13.0f));
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());

            geocodeTask.ContinueWith((task) => {
                // Only the first inner exception of the AggregateException is checked. Faults
                // other than NoInternetException are observed but produce no message.
                var exception = task.Exception.InnerException;
                if (exception is NoInternetException)
                {
                    var builder = new AlertDialog.Builder(Activity);
                    builder.SetPositiveButton(viewModel.OkText, (EventHandler<DialogClickEventArgs>)null);
                    AlertDialog alert = builder.Create();
                    alert.SetTitle(viewModel.AddressPlaceholder);
                    alert.SetMessage(viewModel.KeinInternet);
                    alert.Show();
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            return false;
        }

        private void RemoveSearchResult()
        {
            if (searchResultMarker != null)
            {
                searchResultMarker.Remove();
                searchResultMarker = null;
            }
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
        }

        /// <summary>
        /// Shows the loading text with a translated wait message, or hides it with Invisible so it
        /// keeps its layout space. Calls do not nest: any false hides it.
        /// </summary>
        public void SetMapLoading(bool visible)
        {
            if (visible) // Visible
            {
                rootView.FindViewById(Resource.Id.layout_loading).Visibility = ViewStates.Visible;
                rootView.FindViewById<TextView>(Resource.Id.layout_loading).Text = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.bittewarten");
            }
            else // Invisible
            {
                rootView.FindViewById(Resource.Id.layout_loading).Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// List adapter over a fixed zone list, with the row position as item id. The permission
        /// check passed from the view model decides between the normal and dimmed look.
        /// </summary>
        public class MapZoneAdapter : BaseAdapter<ZoneViewModel>
        {
            readonly LayoutInflater layoutInflater;

            readonly List<ZoneViewModel> zonen;
            Func<ZoneViewModel, bool> istZoneErlaubtFunc;

            public MapZoneAdapter(Context context, List<ZoneViewModel> zonen, Func<ZoneViewModel, bool> istZoneErlaubtFunc)
            {
                layoutInflater = LayoutInflater.FromContext(context);

                this.zonen = zonen;
                this.istZoneErlaubtFunc = istZoneErlaubtFunc;
            }

            public override ZoneViewModel this[int position]
            {
                get { return zonen[position]; }
            }

            public override int Count
            {
                get { return zonen.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            #region implemented abstract members of BaseAdapter

            /// <summary>
            /// Reuses convertView when given and inflates a new row otherwise, then fills image and
            /// title. The status circle's Tag holds the zone id so the asynchronous status lookup
            /// can tell whether the row was recycled meanwhile.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var zone = zonen[position];
                View view = convertView ?? layoutInflater.Inflate(Resource.Layout.map_zone_row, null);
                var imageView = view.FindViewById<ImageView>(Resource.Id.imageView);
                ImageHelper.LoadFromFileIntoView(zonen[position].Bild, imageView);

                var textView = view.FindViewById<TextView>(Resource.Id.textView);
                textView.Text = zonen[position].Titel;

                var statusCircleView = view.FindViewById<View>(Resource.Id.statusCircleView);
                statusCircleView.Tag = zone.Id;
                // Allowed zones show at full opacity, and the circle gets its colour once the
                // entry status for the active vehicle has been worked out.
                if (istZoneErlaubtFunc(zone))
                {
                    imageView.Alpha = textView.Alpha = statusCircleView.Alpha = 1.0f;
                    // Ausgefüllten Kreis mit entsprechender Farbe anzeigen

                    zone.EinfahrstatusFürAktivesFahrzeug.DetermineEinfahrstatusAsync().ContinueWith((task) => {
                        // The callback runs on the UI context; if the row has since been rebound
                        // to another zone, the colour is not applied.
                        if ((int)statusCircleView.Tag != zone.Id)
                            return; // die Zeile zeigt inzwischen eine andere Zone
                        var color = zone.EinfahrstatusFürAktivesFahrzeug.StatusColor.ToAndroidColor();
                        statusCircleView.Background.SetColor(color);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    // Dimmed zones get the disabled colour straight away and no asynchronous
                    // status lookup.
                    imageView.Alpha = 0.35f;
                    textView.Alpha = statusCircleView.Alpha = 0.25f;

                    statusCircleView.Background.SetColor(GlobalColors.EinfahrstatusDisabled.ToAndroidColor());
                }

                return view;
            }

            #endregion
        }
    }
}
