/*
 * Reads vehicle-to-zone exception links from the user database, either all links for one vehicle
 * or the one link for a vehicle and a zone.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugAusnahmeMapRepository : RepositoryBase<FahrzeugAusnahmeMap>
    {
        public FahrzeugAusnahmeMapRepository() : base(UserDatabase.Instance)
        {
        }


        public List<FahrzeugAusnahmeMap> GetByFahrzeug(Fahrzeug fahrzeug)
        {
            return Table
                .Where(m => m.FahrzeugId == fahrzeug.Id)
                .ToList();
        }


        /// <summary>
        /// Returns null when the vehicle has no link for the zone. SingleOrDefault throws if one
        /// pair has more than one row, so each vehicle and zone pair must appear at most once.
        /// </summary>
        public FahrzeugAusnahmeMap GetByFahrzeugAndZone(int fahrzeugId, int zoneId)
        {
            return Table
                .Where(m =>
                    m.FahrzeugId == fahrzeugId &&
                    m.ZoneId == zoneId)
                .SingleOrDefault();
        }


        public FahrzeugAusnahmeMap GetByFahrzeugAndZone(Fahrzeug fahrzeug, Zone zone)
        {
            return GetByFahrzeugAndZone(fahrzeug.Id, zone.Id);
        }
    }
}
