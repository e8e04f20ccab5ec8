/*
 * Link row assigning a Registrierung to a Fahrzeug with an optional GültigBis date. The
 * parameterless constructor serves the SQLite mapper, and the other sets all three values.
 */
using System;

namespace BrimeVo.Models
{
    public class FahrzeugRegistrierungMap : DatabaseObject
    {
        public FahrzeugRegistrierungMap()
        {
        }

        public FahrzeugRegistrierungMap(int fahrzeugId, int registrierungId, DateTime? gültigBis)
        {
            FahrzeugId = fahrzeugId;
            RegistrierungId = registrierungId;
            GültigBis = gültigBis;
        }

        public int FahrzeugId { get; set; }
        public int RegistrierungId { get; set; }
        public DateTime? GültigBis { get; set; }
    }
}
