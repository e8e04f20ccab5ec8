/*
 * Repository for Sondereigenschaft rows in the system database. Apart from its constructor, it
 * only defines named ids for looking up specific rows through the base methods.
 */
using System;

using BrimeVo.Models;

namespace BrimeVo.Data {
	public class SondereigenschaftRepository : RepositoryBase<BrimeVo.Models.Sondereigenschaft> {
		#region SONDEREIGENSCHAFT-IDS 

		/// <summary>
		/// The ids must match the Id column of the Sondereigenschaft table. They do not form a
		/// contiguous range: Anlieger is 264 and Krafträder is 274, although both sit among the low
		/// ids in this list. Code must not assume a bounded range.
		/// </summary>
		public const Int32 Arzt = 2;
		public const Int32 Oldtimer = 5;
		public const Int32 Hebamme = 7;
		public const Int32 Bagger = 9;
		public const Int32 Behindertenfahrzeug = 10;
		public const Int32 Betonmischer = 11;
		public const Int32 Feuerwehr = 12;
		public const Int32 Krankenschwester = 13;
		public const Int32 Krankentransport = 14;
		public const Int32 Küstenwache = 15;
		public const Int32 Militär = 16;
		public const Int32 MobilerKran = 17;
		public const Int32 Polizei = 18;
		public const Int32 Showcar = 19;
		public const Int32 Sicherheitsunternehmen = 20;
		public const Int32 Tierarzt = 21;
		public const Int32 Umzugswagen = 22;
		public const Int32 Zirkuswagen = 23;
		public const Int32 Zoll = 24;
		public const Int32 Schneepflug = 25;
		public const Int32 Kehrmaschine = 26;
		public const Int32 ÖPNV = 27;
		public const Int32 Müllwagen = 28;
		public const Int32 Taxi = 29;
		public const Int32 Anwohner = 30;
		public const Int32 Anlieger = 264;
		public const Int32 Abschleppdienst = 31;
		public const Int32 Leichenwagen = 32;
		public const Int32 Krankenwagen = 33;
		public const Int32 MotorisiertePferdekutsche = 34;
		public const Int32 Krafträder = 274;

		#endregion

		public SondereigenschaftRepository () : base (SystemDatabase.Instance) { }
	}
}
