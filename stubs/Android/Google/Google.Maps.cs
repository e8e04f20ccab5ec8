// Stand-in for Google Maps (Android.Gms.Maps, .Model) and the maps utility library (Com.Google.Maps.Android):
// a map that keeps its camera and the markers, polygons and circles added to it, with a Web-Mercator projection
// (256·2^zoom px per world width) over the map view's pixels minus its padding, and taps hit-tested like Google Maps.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class GoogleMapOptions : Java.Lang.Object
    {
        public GoogleMapOptions() { }
    }

    public class MapView : FrameLayout
    {
        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MapView(Context context, GoogleMapOptions options) : base(context) { }

        internal GoogleMap Map { get; private set; }

        /// <summary>
        /// Each lifecycle call does nothing here, whereas the real MapView needs each one forwarded
        /// from its host to load, draw and release the map.
        /// </summary>
        public void OnCreate(Bundle savedInstanceState) { }
        public void OnStart() { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnStop() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }
        public void OnSaveInstanceState(Bundle outState) { }

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            Map ??= new GoogleMap(this);
            var map = Map;
            AndroidHost.Require.Post(() => callback.OnMapReady(map));
        }

        /// <summary>
        /// Only a finger lift is acted on, and only as a tap at that point. The real MapView also
        /// pans, zooms, tilts and rotates on gestures and reports long presses, none of which
        /// happens here.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up && Map != null)
            {
                var map = Map;
                float x = e.GetX(), y = e.GetY();
                AndroidHost.Require.Post(() => map.HandleTap(x, y));
            }
            return true;
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings() { }
        public bool CompassEnabled { get; set; } = true;
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool ZoomControlsEnabled { get; set; }
        internal bool GesturesEnabled { get; private set; } = true;
        public void SetAllGesturesEnabled(bool enabled) => GesturesEnabled = enabled;
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal readonly Func<GoogleMap, (LatLng Target, float Zoom)> Target;
        internal CameraUpdate(Func<GoogleMap, (LatLng, float)> target) { Target = target; }
    }

    public sealed class CameraUpdateFactory : Java.Lang.Object
    {
        CameraUpdateFactory() { }

        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(m => (latLng, m.CameraPosition.Zoom));
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(m => (latLng, zoom));

        // Centre and zoom so that the bounds fit the map view minus its padding and `padding` px on every side.
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate(m =>
        {
            double w = m.View.Width - m.PadLeft - m.PadRight - 2 * padding;
            double h = m.View.Height - m.PadTop - m.PadBottom - 2 * padding;
            if (w <= 0 || h <= 0) throw new Java.Lang.IllegalStateException("Error using newLatLngBounds(LatLngBounds, int): View size is too small after padding is applied.");
            double x1 = Mercator.X(bounds.Southwest.Longitude, 1), x2 = Mercator.X(bounds.Northeast.Longitude, 1);
            if (x2 < x1) x2 += 1;
            double y1 = Mercator.Y(bounds.Northeast.Latitude, 1), y2 = Mercator.Y(bounds.Southwest.Latitude, 1);
            double zx = x2 > x1 ? Math.Log2(w / (256 * (x2 - x1))) : 21;
            double zy = y2 > y1 ? Math.Log2(h / (256 * (y2 - y1))) : 21;
            float zoom = (float)Math.Clamp(Math.Min(zx, zy), 2, 21);
            var centre = new LatLng(Mercator.Lat((y1 + y2) / 2, 1), Mercator.Lon((x1 + x2) / 2, 1));
            return (centre, zoom);
        });
    }

    static class Mercator
    {
        public static double X(double lon, double size) => (lon + 180) / 360 * size;

        public static double Y(double lat, double size)
        {
            double s = Math.Sin(Math.Clamp(lat, -85.05112878, 85.05112878) * Math.PI / 180);
            return (0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI)) * size;
        }

        public static double Lon(double x, double size) => x / size * 360 - 180;
        public static double Lat(double y, double size) => Math.Atan(Math.Sinh(Math.PI * (1 - 2 * y / size))) * 180 / Math.PI;
    }

    public sealed class Projection : Java.Lang.Object
    {
        readonly double size, cx, cy, tx, ty;
        readonly GoogleMap map;

        internal Projection(GoogleMap map)
        {
            this.map = map;
            size = 256 * Math.Pow(2, map.CameraPosition.Zoom);
            cx = map.PadLeft + (map.View.Width - map.PadLeft - map.PadRight) / 2.0;
            cy = map.PadTop + (map.View.Height - map.PadTop - map.PadBottom) / 2.0;
            tx = Mercator.X(map.CameraPosition.Target.Longitude, size);
            ty = Mercator.Y(map.CameraPosition.Target.Latitude, size);
        }

        internal (double X, double Y) ToScreen(LatLng p)
        {
            double dx = Mercator.X(p.Longitude, size) - tx;
            if (dx > size / 2) dx -= size;
            if (dx < -size / 2) dx += size;
            return (cx + dx, cy + Mercator.Y(p.Latitude, size) - ty);
        }

        internal LatLng FromScreen(double x, double y) =>
            new LatLng(Mercator.Lat(Math.Clamp(ty + (y - cy), 0, size), size), Mercator.Lon(tx + (x - cx), size));

        public LatLng FromScreenLocation(Point point) => FromScreen(point.X, point.Y);

        // The area inside the map's padding.
        public VisibleRegion VisibleRegion
        {
            get
            {
                double l = map.PadLeft, t = map.PadTop, r = map.View.Width - map.PadRight, b = map.View.Height - map.PadBottom;
                var nearLeft = FromScreen(l, b);
                var farRight = FromScreen(r, t);
                return new VisibleRegion(nearLeft, FromScreen(r, b), FromScreen(l, t), farRight, new LatLngBounds(nearLeft, farRight));
            }
        }
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        internal readonly MapView View;
        internal int PadLeft, PadTop, PadRight, PadBottom;
        internal readonly List<Marker> Markers = new List<Marker>();
        internal readonly List<Java.Lang.Object> Shapes = new List<Java.Lang.Object>();
        bool idlePending;
        int nextId;

        internal GoogleMap(MapView view) { View = view; }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);
        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        public Projection Projection => new Projection(this);

        public event EventHandler CameraIdle;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<PolygonClickEventArgs> PolygonClick;
        public event EventHandler<CircleClickEventArgs> CircleClick;
        public event EventHandler<MapClickEventArgs> MapClick;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PadLeft = left;
            PadTop = top;
            PadRight = right;
            PadBottom = bottom;
        }

        public void MoveCamera(CameraUpdate update) => Apply(update, null);
        public void AnimateCamera(CameraUpdate update) => Apply(update, null);
        public void AnimateCamera(CameraUpdate update, ICancelableCallback callback) => Apply(update, callback);
        /// <summary>
        /// Every camera change lands at once and durationMs is ignored. The callback's OnFinish is
        /// posted and OnCancel is never called, whereas the real map animates over the duration and
        /// cancels a running animation when another starts.
        /// </summary>
        public void AnimateCamera(CameraUpdate update, int durationMs, ICancelableCallback callback) => Apply(update, callback);

        void Apply(CameraUpdate update, ICancelableCallback callback)
        {
            var (target, zoom) = update.Target(this);
            CameraPosition = new CameraPosition(target, Math.Clamp(zoom, 2f, 21f));
            var host = AndroidHost.Require;
            if (callback != null) host.Post(callback.OnFinish);
            if (!idlePending)
            {
                idlePending = true;
                host.Post(() =>
                {
                    idlePending = false;
                    CameraIdle?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        string NextId(string prefix) => prefix + nextId++;

        public Marker AddMarker(MarkerOptions options)
        {
            var m = new Marker(this, NextId("m"), options);
            Markers.Add(m);
            return m;
        }

        public Polygon AddPolygon(PolygonOptions options)
        {
            var p = new Polygon(this, NextId("pg"), options);
            Shapes.Add(p);
            return p;
        }

        public Circle AddCircle(CircleOptions options)
        {
            var c = new Circle(this, NextId("ci"), options);
            Shapes.Add(c);
            return c;
        }

        public void Clear()
        {
            Markers.Clear();
            Shapes.Clear();
        }

        // A tap at view pixel (x, y): the nearest marker within 25 px, else the topmost clickable shape there, else the map.
        internal void HandleTap(float x, float y)
        {
            var projection = Projection;
            // A marker counts as hit within a 25 px circle round its position, not within its
            // drawn icon as on the real map, so the icon's size and anchor play no part.
            var hit = Markers.Where(m => m.Visible)
                .Select(m => (Marker: m, Screen: projection.ToScreen(m.Position)))
                .Select(m => (m.Marker, Distance: Math.Sqrt((m.Screen.Item1 - x) * (m.Screen.Item1 - x) + (m.Screen.Item2 - y) * (m.Screen.Item2 - y))))
                .Where(m => m.Distance <= 25)
                .OrderBy(m => m.Distance)
                .Select(m => m.Marker)
                .FirstOrDefault();
            if (hit != null)
            {
                // Handled is never read back, so leaving it false neither centres the camera on
                // the marker nor opens its info window as the real map does.
                MarkerClick?.Invoke(this, new MarkerClickEventArgs(true, hit));
                return;
            }
            var point = projection.FromScreen(x, y);
            foreach (var shape in Enumerable.Reverse(Shapes))
            {
                if (shape is Polygon p && p.Clickable && p.Contains(point))
                {
                    PolygonClick?.Invoke(this, new PolygonClickEventArgs(p));
                    return;
                }
                if (shape is Circle c && c.Clickable && c.Contains(point))
                {
                    CircleClick?.Invoke(this, new CircleClickEventArgs(c));
                    return;
                }
            }
            MapClick?.Invoke(this, new MapClickEventArgs(point));
        }

        public interface ICancelableCallback
        {
            void OnCancel();
            void OnFinish();
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker)
            {
                Handled = handled;
                Marker = marker;
            }

            public bool Handled { get; set; }
            public Marker Marker { get; }
        }

        public class PolygonClickEventArgs : EventArgs
        {
            public PolygonClickEventArgs(Polygon polygon) { Polygon = polygon; }
            public Polygon Polygon { get; }
        }

        public class CircleClickEventArgs : EventArgs
        {
            public CircleClickEventArgs(Circle circle) { Circle = circle; }
            public Circle Circle { get; }
        }

        public class MapClickEventArgs : EventArgs
        {
            public MapClickEventArgs(LatLng point) { Point = point; }
            public LatLng Point { get; }
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = Math.Clamp(latitude, -90, 90);
            Longitude = longitude >= -180 && longitude < 180 ? longitude : ((longitude - 180) % 360 + 360) % 360 - 180;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public override bool Equals(object obj) => obj is LatLng o && o.Latitude == Latitude && o.Longitude == Longitude;
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
        public override string ToString() => FormattableString.Invariant($"lat/lng: ({Latitude},{Longitude})");
    }

    public class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            if (northeast.Latitude < southwest.Latitude)
                throw new Java.Lang.IllegalArgumentException($"southern latitude exceeds northern latitude ({southwest.Latitude} > {northeast.Latitude})");
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2,
            Southwest.Longitude <= Northeast.Longitude ? (Southwest.Longitude + Northeast.Longitude) / 2 : (Southwest.Longitude + Northeast.Longitude + 360) / 2);

        public bool Contains(LatLng p) =>
            p.Latitude >= Southwest.Latitude && p.Latitude <= Northeast.Latitude &&
            (Southwest.Longitude <= Northeast.Longitude
                ? p.Longitude >= Southwest.Longitude && p.Longitude <= Northeast.Longitude
                : p.Longitude >= Southwest.Longitude || p.Longitude <= Northeast.Longitude);
    }

    public sealed class VisibleRegion : Java.Lang.Object
    {
        public VisibleRegion(LatLng nearLeft, LatLng nearRight, LatLng farLeft, LatLng farRight, LatLngBounds latLngBounds)
        {
            NearLeft = nearLeft;
            NearRight = nearRight;
            FarLeft = farLeft;
            FarRight = farRight;
            LatLngBounds = latLngBounds;
        }

        public LatLng NearLeft { get; }
        public LatLng NearRight { get; }
        public LatLng FarLeft { get; }
        public LatLng FarRight { get; }
        public LatLngBounds LatLngBounds { get; }
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap) { Bitmap = bitmap; }
        internal Bitmap Bitmap { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new BitmapDescriptor(image ?? throw new ArgumentNullException(nameof(image)));
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public MarkerOptions() { }
        internal LatLng Position { get; private set; }
        internal string Title { get; private set; }
        internal BitmapDescriptor Icon { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly Maps.GoogleMap map;

        internal Marker(Maps.GoogleMap map, string id, MarkerOptions o)
        {
            this.map = map;
            Id = id;
            Position = o.Position ?? throw new Java.Lang.IllegalArgumentException("no position is specified");
            Title = o.Title;
            Icon = o.Icon;
        }

        public string Id { get; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public bool Visible { get; set; } = true;
        internal BitmapDescriptor Icon { get; private set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
        public void Remove() => map.Markers.Remove(this);
    }

    public class PolygonOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> Points = new List<LatLng>();
        internal readonly List<IList<LatLng>> Holes = new List<IList<LatLng>>();
        internal bool IsClickable;

        public PolygonOptions() { }

        public PolygonOptions Add(LatLng point) { Points.Add(point); return this; }
        public PolygonOptions Add(params LatLng[] points) { Points.AddRange(points); return this; }

        public PolygonOptions AddHole(Java.Lang.IIterable points)
        {
            var hole = new List<LatLng>();
            var it = points.Iterator();
            while (it.HasNext) hole.Add((LatLng)it.Next());
            Holes.Add(hole);
            return this;
        }

        public PolygonOptions Clickable(bool clickable) { IsClickable = clickable; return this; }
    }

    public sealed class Polygon : Java.Lang.Object
    {
        readonly Maps.GoogleMap map;

        internal Polygon(Maps.GoogleMap map, string id, PolygonOptions o)
        {
            this.map = map;
            Id = id;
            Points = o.Points.ToList();
            Holes = o.Holes.ToList();
            Clickable = o.IsClickable;
        }

        public string Id { get; }
        public IList<LatLng> Points { get; set; }
        public IList<IList<LatLng>> Holes { get; set; }
        public int FillColor { get; set; }
        public int StrokeColor { get; set; } = unchecked((int)0xff000000);
        public float StrokeWidth { get; set; } = 10;
        public bool Clickable { get; set; }
        public bool Geodesic { get; set; }
        public bool Visible { get; set; } = true;
        public void Remove() => map.Shapes.Remove(this);

        internal bool Contains(LatLng p) =>
            Visible && Com.Google.Maps.Android.PolyUtil.ContainsLocation(p, Points, Geodesic) &&
            !Holes.Any(h => Com.Google.Maps.Android.PolyUtil.ContainsLocation(p, h, Geodesic));
    }

    public class CircleOptions : Java.Lang.Object
    {
        internal LatLng Center;
        internal double Radius;
        internal bool IsClickable;

        public CircleOptions() { }
        public CircleOptions InvokeCenter(LatLng center) { Center = center; return this; }
        public CircleOptions InvokeRadius(double radius) { Radius = radius; return this; }
        public CircleOptions Clickable(bool clickable) { IsClickable = clickable; return this; }
    }

    public sealed class Circle : Java.Lang.Object
    {
        readonly Maps.GoogleMap map;

        internal Circle(Maps.GoogleMap map, string id, CircleOptions o)
        {
            this.map = map;
            Id = id;
            Center = o.Center ?? throw new Java.Lang.IllegalArgumentException("center must not be null.");
            Radius = o.Radius;
            Clickable = o.IsClickable;
        }

        public string Id { get; }
        public LatLng Center { get; set; }
        public double Radius { get; set; }
        public int FillColor { get; set; }
        public int StrokeColor { get; set; } = unchecked((int)0xff000000);
        public float StrokeWidth { get; set; } = 10;
        public bool Clickable { get; set; }
        public bool Visible { get; set; } = true;
        public void Remove() => map.Shapes.Remove(this);

        // Great-circle distance from the centre (metres) within the radius.
        internal bool Contains(LatLng p)
        {
            double r = Math.PI / 180, la1 = Center.Latitude * r, la2 = p.Latitude * r, dla = la2 - la1, dlo = (p.Longitude - Center.Longitude) * r;
            double a = Math.Sin(dla / 2) * Math.Sin(dla / 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Sin(dlo / 2) * Math.Sin(dlo / 2);
            return Visible && 2 * 6371009 * Math.Asin(Math.Min(1, Math.Sqrt(a))) <= Radius;
        }
    }
}

namespace Com.Google.Maps.Android
{
    using global::Android.Gms.Maps.Model;

    public class PolyUtil : global::Java.Lang.Object
    {
        // Point in polygon by ray casting on latitude/longitude (the polygon is closed implicitly).
        public static bool ContainsLocation(LatLng point, IList<LatLng> polygon, bool geodesic)
        {
            if (polygon == null || polygon.Count < 3) return false;
            bool inside = false;
            double x = point.Longitude, y = point.Latitude;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double xi = polygon[i].Longitude, yi = polygon[i].Latitude, xj = polygon[j].Longitude, yj = polygon[j].Latitude;
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
                    inside = !inside;
            }
            return inside;
        }
    }
}
