/*
 * Declares plain result types for map work: a data-less exception for missing connectivity, add
 * and remove lists for overlays and markers, and a geocoding hit.
 */
using System;
using System.Collections.Generic;
using BrimeVo.Helpers.Map;

namespace BrimeVo.ViewModels
{
    public class NoInternetException : Exception { public NoInternetException() { } }

    public class MapUpdateResult
    {
        /// <summary>
        /// The lists are settable and never initialized here, so each stays null until a caller
        /// assigns it.
        /// </summary>
        public List<IMapOverlay> PolygonsToAdd { get; set; }
        public List<IMapOverlay> PolygonsToRemove { get; set; }
        public List<MapMarker> MarkersToAdd { get; set; }
        public List<MapMarker> MarkersToRemove { get; set; }
    }

    public class GeocodingResult
    {
        public string DisplayName { get; }
        public Region Region { get; }

        public GeocodingResult(string displayName, Region region)
        {
            DisplayName = displayName;
            Region = region;
        }
    }
}
