/*
 * Zone row holding an optional ElternzoneId that names another Zone, its Land, KML text, and a
 * bounding box given by the four latitude and longitude limits. It also holds a Bild and an
 * InkraftSeit date.
 */
using System;

namespace BrimeVo.Models
{
    public class Zone : DatabaseObject
    {
        public int? ElternzoneId { get; set; }
        public int LandId { get; set; }
        public string KML { get; set; }
        public double MinLatitude { get; set; }
        public double MaxLatitude { get; set; }
        public double MinLongitude { get; set; }
        public double MaxLongitude { get; set; }
        public string Bild { get; set; }
        public DateTime InkraftSeit { get; set; }
    }
}
