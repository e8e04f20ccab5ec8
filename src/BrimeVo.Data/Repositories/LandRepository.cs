/*
 * Serves Land rows from the SystemDatabase and holds fixed Land Ids as constants; four helpers
 * load Österreich, Spanien, Deutschland and Frankreich by matching those constants.
 */
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class LandRepository : RepositoryBase<Land>
	{
		/// <summary>
		/// Each constant used by a getter below must equal the Id of its row in the Land table,
		/// since the getter matches on it with Single.
		/// </summary>
		public const int Belgien = 20;
		public const int Dänemark = 56;
		public const int Deutschland = 54;
		public const int Finnland = 67;
		public const int Frankreich = 72;
		public const int Griechenland = 85;
		public const int Großbritannien = 74;
		public const int Niederlande = 157;
		public const int Norwegen = 158;
		public const int Österreich = 13;
		public const int Portugal = 174;
		public const int Schweden = 186;
		public const int Schweiz = 41;
		public const int Spanien = 65;
		public const int Tschechien = 53;
		public const int Ungarn = 95;

		public LandRepository() : base(SystemDatabase.Instance) { }

		/// <summary>
		/// Holt Österreich
		/// </summary>
		/// <returns>Österreich</returns>
		public Land GetÖsterreich()
		{
			// Single throws when no Land carries this Id, so a missing country fails here instead
			// of returning null; the other three getters behave the same.
			return Table.Where(l => l.Id == Österreich).Single();
		}

		/// <summary>
		/// Holt Spanien
		/// </summary>
		/// <returns>Spanien</returns>
		public Land GetSpanien()
		{
			return Table.Where(l => l.Id == Spanien).Single();
		}

		/// <summary>
		/// Holt Deutschland
		/// </summary>
		/// <returns>Deutschland</returns>
		public Land GetDeutschland()
		{
			return Table.Where(l => l.Id == Deutschland).Single();
		}

		/// <summary>
		/// Holt Frankreich
		/// </summary>
		/// <returns>Frankreich</returns>
		public Land GetFrankreich()
		{
			return Table.Where(l => l.Id == Frankreich).Single();
		}
	}
}
