using System.Collections.Generic;
using BrimeVo.Globals;

namespace BrimeVo.Helpers.Map
{
    /// <summary>
    /// Eine Fläche, mit der eine Zone auf der Karte gezeigt wird.
    /// </summary>
    public interface IMapOverlay
    {
        /// <summary>
        /// Links an overlay back to its zone. MapMarker carries the same id without implementing
        /// this interface.
        /// </summary>
        int ZoneId { get; }
    }

    public class MapPolygon : IMapOverlay
    {
        /// <summary>
        /// All members have public setters, and the lists and Title stay null until they are
        /// assigned.
        /// </summary>
        public DynamicColor Color { get; set; }
        public DynamicColor StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
        public List<Position> Coordinates { get; set; }
        public List<IEnumerable<Position>> Holes { get; set; }
        public string Title { get; set; }
        public int ZoneId { get; set; }
    }

    public class MapCircle : IMapOverlay
    {
        public DynamicColor Color { get; set; }
        public DynamicColor StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
        public Position Center { get; set; }
        /// <summary>In Metern.</summary>
        public double Radius { get; set; }
        public string Title { get; set; }
        public int ZoneId { get; set; }
    }

    /// <summary>
    /// Eine Zone, die auf der Karte zu klein für ihre Fläche ist, als Markierung.
    /// </summary>
    public class MapMarker
    {
        /// <summary>
        /// Unlike the two overlays, a marker is immutable and has one fill color and no stroke.
        /// </summary>
        public Position Coordinates { get; }
        public string Title { get; }
        public DynamicColor FillColor { get; }
        public int ZoneId { get; }

        public MapMarker(Position coordinates, string title, DynamicColor fillColor, int zoneId)
        {
            Coordinates = coordinates;
            Title = title;
            FillColor = fillColor;
            ZoneId = zoneId;
        }
    }
}
