/*
 * Gives typed access to the vehicle categories in the system database, using only what
 * RepositoryBase provides.
 */
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class FahrzeugkategorieRepository : RepositoryBase<Fahrzeugkategorie>
    {
        public FahrzeugkategorieRepository() : base(SystemDatabase.Instance)
        {
        }
    }
}
