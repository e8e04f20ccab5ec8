using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    /// <summary>
    /// Euronorm rows come from the system database; the constants below are row ids, not norm
    /// numbers.
    /// </summary>
    public class EuronormRepository : RepositoryBase<Euronorm>
    {
        /// <summary>
        /// Ids are shifted by one against the norm: Euro0 is id 1, Euro3 is id 4.
        /// </summary>
        public const int Euro0 = 1;

        public const int Euro1 = 2;

        public const int Euro2 = 3;

        /// <summary>
        /// Schadstoffarmes Fahrzeug - Abgasklasse 3
        /// </summary>
        public const int Euro3 = 4;

        /// <summary>
        /// Schadstoffarmes Fahrzeug - Abgasklasse 4
        /// </summary>
        public const int Euro4 = 5;

        /// <summary>
        /// Schadstoffarmes Fahrzeug mit Euro 5
        /// </summary>
        public const int Euro5 = 6;

        /// <summary>
        /// Schadstoffarmes Fahrzeug mit Euro 6
        /// </summary>
        public const int Euro6 = 7;

        /// <summary>
        /// Zero-emission sits between the road norms and the Phase ids, so the Phase entries start
        /// at 9.
        /// </summary>
        public const int NullEmissionen = 8;


        /// <summary>
        /// Phase 0
        /// </summary>
        public const int Phase0 = 9;

        /// <summary>
        /// Phase I
        /// </summary>
        public const int PhaseI = 10;

        /// <summary>
        /// Phase II
        /// </summary>
        public const int PhaseII = 11;

        /// <summary>
        /// Phase IIIA
        /// </summary>
        public const int PhaseIIIa = 12;

        /// <summary>
        /// Phase IIIB
        /// </summary>
        public const int PhaseIIIb = 13;

        /// <summary>
        /// Phase IV
        /// </summary>
        public const int PhaseIV = 14;

        public EuronormRepository() : base(SystemDatabase.Instance)
        {
        }


        /// <summary>
        /// One GetById per map row, so the result follows the order of the map rows.
        /// </summary>
        public List<Euronorm> GetByFahrzeugart(int fahrzeugartId)
        {
            // ToList runs all lookups while the map repository is still open.
            using (var euronormLookup = new FahrzeugartEuronormMapRepository())
            {
                var euronormMaps = euronormLookup.GetByFahrzeugart(fahrzeugartId);
                return euronormMaps.Select(m => { return GetById(m.EuronormId); }).ToList();
            }
        }


        /// <summary>
        /// A null fahrzeugart throws here.
        /// </summary>
        public List<Euronorm> GetByFahrzeugart(Fahrzeugart fahrzeugart)
        {
            return GetByFahrzeugart(fahrzeugart.Id);
        }
    }
}
