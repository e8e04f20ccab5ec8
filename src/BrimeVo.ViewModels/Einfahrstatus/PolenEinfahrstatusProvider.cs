/*
 * Resolves two Polish zones and attaches a new ShopViewModel to each result after the zone check
 * returns. Unknown zones throw.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class PolenEinfahrstatusProvider : EinfahrstatusProvider
	{
		public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
		{
			// The shop is created before the switch, so an unknown zone still constructs one
			// before throwing.
			var shop = new ShopViewModel();
			switch (zone.Id)
			{
				case 5575:
					var w = CheckWarschau(fahrzeug, date);
					w.Shop = shop;
					return w;
				case 5576:
					var k = CheckKrakau(fahrzeug, date);
					k.Shop = shop;
					return k;
				default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
			}
		}

		private EinfahrstatusResult CheckKrakau(FahrzeugViewModel f, DateTime date)
		{
			// Always Erlaubt, whatever the vehicle or date.
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckWarschau(FahrzeugViewModel f, DateTime date)
		{
			// Before 2024-01-01 the result is Erlaubt without validation. From then on, only M1
			// vehicles of Euro 3 or worse are Verboten, and fuel is never considered.
			if (date < new DateTime(2024, 1, 1))
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Euronorm);

			if (IstM1(f) && Euro3UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}
	}
}
