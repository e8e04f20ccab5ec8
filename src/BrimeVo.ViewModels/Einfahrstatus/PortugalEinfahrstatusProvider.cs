/*
 * Both Portuguese zones run CheckLissabon and differ only in the Euronorm predicate passed in:
 * Euro 2 or worse for 1623, and Euro 1 or worse for 1632. The predicate decides the final ban.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class PortugalEinfahrstatusProvider : EinfahrstatusProvider
	{
		public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
		{
			switch (zone.Id)
			{
				case 1623: return CheckLissabon(fahrzeug, date, Euro2UndSchlechter);
				case 1632: return CheckLissabon(fahrzeug, date, Euro1UndSchlechter);
				default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
			}
		}

		private EinfahrstatusResult CheckLissabon(FahrzeugViewModel f, DateTime date, Func<FahrzeugViewModel, bool> euronormCheck)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

			// Exemptions are tested after validation, so exempt vehicles must still have all four
			// properties. Oldtimers qualify at more than 30 years.
			if (IstKrankenwagen(f) || IstFeuerwehr(f) || IstPolizei(f) || OldtimerÄlterAlsJahre(f, 30, date) || IstBehindertenfahrzeug(f) || IstMilitär(f))
				return EinfahrstatusResult.ErlaubnisSonderrecht();
			// The rules are lifted on Sundays and outside 07:00 to 20:59. Example: a Monday at
			// 21:00 gives Hour 21, so Erlaubt.
			if (date.DayOfWeek == DayOfWeek.Sunday || date.Hour < 7 || date.Hour >= 21)
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
			// Only M or N vehicles running on petrol or diesel that fail the predicate without a
			// particulate retrofit are banned.
			if ((IstM(f) || IstN(f)) && (IstDiesel(f) || IstBenzin(f)) && (euronormCheck(f) && !NachrüstungPM(f)))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}
	}
}
