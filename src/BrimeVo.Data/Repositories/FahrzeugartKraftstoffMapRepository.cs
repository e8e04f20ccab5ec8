/*
 * Reads the links between vehicle types and fuel types from the system database, filtered by
 * vehicle type id; the overload that takes the entity only forwards its Id.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugartKraftstoffMapRepository : RepositoryBase<FahrzeugartKraftstoffMap>
    {
        public FahrzeugartKraftstoffMapRepository() : base(SystemDatabase.Instance)
        {
        }


        public List<FahrzeugartKraftstoffMap> GetByFahrzeugart(int fahrzeugartId)
        {
            return Table
                .Where(m => m.FahrzeugartId == fahrzeugartId)
                .ToList();
        }


        public List<FahrzeugartKraftstoffMap> GetByFahrzeugart(Fahrzeugart fahrzeugart)
        {
            return GetByFahrzeugart(fahrzeugart.Id);
        }
    }
}
