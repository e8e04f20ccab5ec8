/*
 * Looks up Fahrzeug-to-Registrierung link rows in the UserDatabase by the vehicle's Id, or by the
 * pair of vehicle and Registrierung Ids.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class FahrzeugRegistrierungMapRepository : RepositoryBase<FahrzeugRegistrierungMap>
	{
		public FahrzeugRegistrierungMapRepository() : base(UserDatabase.Instance) { }

		public List<FahrzeugRegistrierungMap> GetByFahrzeug(Fahrzeug fahrzeug)
		{
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id).ToList();
		}

		public FahrzeugRegistrierungMap GetByFahrzeugAndRegistrierung(Fahrzeug fahrzeug, Registrierung registrierung)
		{
			// Null means there is no link for this pair; two matching rows make SingleOrDefault
			// throw instead.
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id && m.RegistrierungId == registrierung.Id).SingleOrDefault();
		}
	}
}
