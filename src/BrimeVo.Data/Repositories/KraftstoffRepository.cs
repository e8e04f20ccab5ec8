/*
 * Reads Kraftstoff rows from the SystemDatabase and finds the ones that belong to a Fahrzeugart by
 * walking FahrzeugartKraftstoffMapRepository rows and loading each referenced Kraftstoff by Id.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class KraftstoffRepository : RepositoryBase<Kraftstoff>
	{
		public const int Elektro = 477;
		public const int Erdgas = 489;
		public const int Diesel = 501;
		public const int Benzin = 513;
		public const int LPG = 525;
		public const int Wasserstoff = 526;

		public const int Antimaterie = 579;

		public const int Sushi = 576;
		public const int Schokolade = 577;
		public const int Hafer = 578;

		public const int Äpfel = 573;
		public const int Pizza = 574;
		public const int Karotten = 575;

		public KraftstoffRepository() : base(SystemDatabase.Instance) { }

		public List<Kraftstoff> GetByFahrzeugart(int fahrzeugartId)
		{
			// Each map row for the Fahrzeugart costs one GetById lookup here, and the result keeps
			// the order of the map rows; the map repository is disposed once the list is built.
			using (var repo = new FahrzeugartKraftstoffMapRepository())
				return repo.GetByFahrzeugart(fahrzeugartId).Select(m => GetById(m.KraftstoffId)).ToList();
		}

		public List<Kraftstoff> GetByFahrzeugart(Fahrzeugart fahrzeugart)
		{
			return GetByFahrzeugart(fahrzeugart.Id);
		}
	}
}
