/*
 * Immutable map geometry values: a latitude and longitude point, a span of latitude and longitude
 * deltas, and a region that pairs a centre point with a span. All three only store what their
 * constructors receive. No range checks are made, so out-of-range coordinates pass through
 * unchanged.
 */
namespace BrimeVo.Helpers.Map
{
    public struct Position
    {
        public double Latitude { get; }
        public double Longitude { get; }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }

    public struct Span
    {
        public double LatitudeDelta { get; }
        public double LongitudeDelta { get; }

        public Span(double latitudeDelta, double longitudeDelta)
        {
            LatitudeDelta = latitudeDelta;
            LongitudeDelta = longitudeDelta;
        }
    }

    /// <summary>
    /// Ein Kartenausschnitt: Mittelpunkt und Ausdehnung in Grad.
    /// </summary>
    public class Region
    {
        public Position Center { get; }
        public Span Span { get; }

        public Region(Position center, Span span)
        {
            Center = center;
            Span = span;
        }
    }
}
