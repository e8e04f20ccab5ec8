/*
 * Repository for zone status rows. It holds named ids, a mapping from ZonenstatusEnum to those
 * ids, and a process-wide unknown status taken from the table's first row.
 */
using System;
using System.Linq;


namespace BrimeVo.Data {
	public class ZonenstatusRepository : RepositoryBase<BrimeVo.Models.Zonenstatus> {
		#region ZONENSTATUS-IDS 

		public const int Erlaubt = 1;
		public const int Verboten = 2;
		public const int UngeradeVerboten = 3;
		public const int GeradeVerboten = 4;

		#endregion

		/// <summary>
		/// Built once, on first access, by a short-lived repository. Later calls reuse that object
		/// even if the table changes. It is null if the table was empty at that moment.
		/// </summary>
		private static Lazy<BrimeVo.Models.Zonenstatus> unbekannterZonenstatus = new Lazy<BrimeVo.Models.Zonenstatus> (
			() => {
				using (var repo = new ZonenstatusRepository())
					return repo.GetFirst ();
			}
		);
		public static BrimeVo.Models.Zonenstatus UnbekannterZonenstatus
			=> unbekannterZonenstatus.Value;

		public BrimeVo.Models.Zonenstatus GetErlaubt()
			=> Table.Where (z => z.Id == Erlaubt).Single ();

		public BrimeVo.Models.Zonenstatus GetVerboten()
			=> Table.Where (z => z.Id == Verboten).Single ();

		public ZonenstatusRepository () : base (SystemDatabase.Instance) { }

		public int GetIdByStatus(ZonenstatusEnum zonenstatusEnum) {
			switch (zonenstatusEnum) {
				case ZonenstatusEnum.Erlaubt: return Erlaubt;
				case ZonenstatusEnum.UngeradeVerboten: return UngeradeVerboten;
				case ZonenstatusEnum.GeradeVerboten: return GeradeVerboten;
				case ZonenstatusEnum.Verboten: return Verboten;
				// Any other enum value maps to 0, which matches none of the constants above.
				default: return 0;
			}
		}
	}
}
