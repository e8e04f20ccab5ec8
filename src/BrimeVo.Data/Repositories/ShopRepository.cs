/*
 * Repository for Shop rows in the system database, with named ids for specific shops and one
 * getter per id.
 */
using System;

using BrimeVo.Models;

namespace BrimeVo.Data {
	public class ShopRepository : RepositoryBase<BrimeVo.Models.Shop> {
		#region SHOP-IDS 

		/// <summary>
		/// These ids must match Id values in the Shop table. A getter returns null when its row is
		/// absent, because GetById uses SingleOrDefault.
		/// </summary>
		public const Int32 Umweltplakette = 2;
		public const Int32 Critair = 30;
		public const Int32 Umweltpickerl = 37;
		public const Int32 Ecosticker = 44;
		public const Int32 RegistrierungBelgien = 91;
		public const Int32 DistintivoAmbiental = 126;

		#endregion

		public ShopRepository () : base (SystemDatabase.Instance) { }

		public BrimeVo.Models.Shop GetUmweltplakettenShop()
			=> GetById(Umweltplakette);

		public BrimeVo.Models.Shop GetCritairShop()
			=> GetById(Critair);

		public BrimeVo.Models.Shop GetUmweltpickerlShop()
			=> GetById(Umweltpickerl);

		public BrimeVo.Models.Shop GetEcostickerShop()
			=> GetById(Ecosticker);

		public BrimeVo.Models.Shop GetBelgienShop()
			=> GetById(RegistrierungBelgien);

		public BrimeVo.Models.Shop GetDistintivoAmbientalShop()
			=> GetById(DistintivoAmbiental);
	}
}
