using System;

namespace BrimeVo.Data {
	/// <summary>
	/// Zonenstatus nach Schwere geordnet; Verboten ist das Verbot an geraden und ungeraden Tagen.
	/// Die zweite Namensreihe (Frei, Fußgänger, Gesperrt, Event) ist die, unter der ZonenstatusViewModel die Ids 1-4 liest.
	/// </summary>
	[Flags]
	public enum ZonenstatusEnum {
		/// <summary>
		/// These are bit values, not row ids: Verboten is 3 here but id 2 in ZonenstatusRepository.
		/// </summary>
		Erlaubt = 0,
		UngeradeVerboten = 1,
		GeradeVerboten = 2,
		Verboten = UngeradeVerboten | GeradeVerboten,

		/// <summary>
		/// The aliases share values, so a switch can match only one name per value.
		/// </summary>
		Fahrverbot = Verboten,

		Frei = Erlaubt,
		Fußgänger = Verboten,
		Gesperrt = UngeradeVerboten,
		Event = GeradeVerboten
	}
}
