/*
 * Determines entry status for two Norwegian zones. Neither check reads the date, and neither ever
 * returns Verboten. Each check returns either a special-right permission or a plain Erlaubt.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class NorwegenEinfahrstatusProvider : EinfahrstatusProvider
	{
		public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
		{
			switch (zone.Id)
			{
				case 1605: return CheckOslo(fahrzeug);
				case 1614: return CheckBergen(fahrzeug);
				default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
			}
		}

		private EinfahrstatusResult CheckBergen(FahrzeugViewModel f)
		{
			// The service vehicles are exempted before the fuel is validated, so they need no fuel
			// data.
			if (IstBehindertenfahrzeug(f) || IstPolizei(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstKrankentransport(f) || IstMilitär(f) || IstMüllwagen(f) || IstKehrmaschine(f))
				return EinfahrstatusResult.ErlaubnisSonderrecht();
			
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);

			if (IstElektro(f) || IstWasserstoff(f) || IstErdgas(f) || IstLPG(f))
				return EinfahrstatusResult.ErlaubnisSonderrecht();
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckOslo(FahrzeugViewModel f)
		{
			// Same exemption list as Bergen, plus snow ploughs.
			if (IstBehindertenfahrzeug(f) || IstPolizei(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstKrankentransport(f) || IstMilitär(f) || IstMüllwagen(f) || IstKehrmaschine(f) || IstSchneepflug(f))
				return EinfahrstatusResult.ErlaubnisSonderrecht();
			
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);

			// Every non-diesel vehicle gets the special right, so only a diesel that is neither
			// hydrogen nor electric gets plain Erlaubt.
			if (!IstDiesel(f) || IstWasserstoff(f) || IstElektro(f))
				return EinfahrstatusResult.ErlaubnisSonderrecht();
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}
	}
}
