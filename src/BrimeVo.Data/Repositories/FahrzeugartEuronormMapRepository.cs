/*
 * Reads the links between vehicle types and emission standards from the system database.
 * EuronormRepository uses them to list the standards that apply to a vehicle type.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugartEuronormMapRepository : RepositoryBase<FahrzeugartEuronormMap>
    {
        public FahrzeugartEuronormMapRepository() : base(SystemDatabase.Instance)
        {
        }


        public List<FahrzeugartEuronormMap> GetByFahrzeugart(int fahrzeugartId)
        {
            return Table
                .Where(m => m.FahrzeugartId == fahrzeugartId)
                .ToList();
        }


        public List<FahrzeugartEuronormMap> GetByFahrzeugart(Fahrzeugart fahrzeugart)
        {
            return GetByFahrzeugart(fahrzeugart.Id);
        }
    }
}
