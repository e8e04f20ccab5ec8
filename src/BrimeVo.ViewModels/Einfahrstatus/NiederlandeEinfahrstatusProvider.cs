/*
 * Decides whether a vehicle may enter a Dutch zone on a given date and time.
 * DetermineEinfahrstatus first applies the general exemptions, except for zone 1231, and then
 * dispatches on the zone Id to a per-zone check. Most checks first ask a
 * FahrzeugRequirementValidator to assure the vehicle properties they read. They then test date
 * thresholds, usually the latest first, and return Verboten at the first matching rule, otherwise
 * Erlaubt. Several zones end by delegating to CheckZonenbündel1, so they share its N2/N3 rules.
 * Unknown zone ids throw NotImplementedException rather than defaulting to a status.
 */
using System;
using System.Linq;
using BrimeVo.Data;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class NiederlandeEinfahrstatusProvider : EinfahrstatusProvider
	{
		public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
		{
			// Zone 1231 is excluded here because CheckRotterdamMaasvlakte runs the exemption test
			// itself and returns a result that also reports whether the vehicle holds the
			// Rotterdam registration.
			if (zone.Id != 1231 && FälltUnterGenerelleAusnahmen(fahrzeug, date))
				return EinfahrstatusResult.ErlaubnisSonderrecht();

			switch (zone.Id)
			{
				case 1220: return CheckAmsterdamA10(fahrzeug, date);
				case 1221: return CheckAmsterdamStadt(fahrzeug);
				case 1222: return CheckArnheim(fahrzeug, date);
				case 1223:
				case 1224:
				case 1229:
				case 1230:
				case 1233: return CheckZonenbündel1(fahrzeug, date);
				case 1226: return CheckEindhoven(fahrzeug, date);
				case 1225: return CheckDenHaagZentrum(fahrzeug, date);
				case 1228: return CheckHerzogenbusch(fahrzeug, date);
				case 2615: return CheckDenHaagStadt(fahrzeug, date);
				case 1227: return CheckGroningen(fahrzeug, date);
				case 1231: return CheckRotterdamMaasvlakte(fahrzeug, date);
				case 1232: return CheckRotterdamStadt(fahrzeug, date);
				case 1234: return CheckUtrecht(fahrzeug, date);
				case 1877: return CheckMaastricht(fahrzeug, date);
				// Zone 2732 allows every vehicle before 2022. From 2022 on it applies exactly the
				// same rules as zone 1877.
				case 2732: return date.Year < 2022 ? new EinfahrstatusResult(Einfahrstatus.Erlaubt) : CheckMaastricht(fahrzeug, date);
				default: throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
			}
		}

		/// <summary>
		/// The age exemption counts only from 2020-01-01: a vehicle flagged as Oldtimer and more
		/// than 40 years old is not exempt on 2019-12-31. The listed special vehicle types are
		/// exempt on any date.
		/// </summary>
		private bool FälltUnterGenerelleAusnahmen(FahrzeugViewModel f, DateTime date)
		{
			// Only vehicles flagged as Oldtimer must have a known first registration here. Other
			// vehicles reach the age test without this requirement.
			if (IstOldtimer(f))
				new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Erstzulassung);
			if (date >= new DateTime(2020, 1, 1) && OldtimerÄlterAlsJahre(f, 40, date))
				return true;
			return IstBetonmischer(f) || IstZirkuswagen(f) || IstMobilerKran(f) || IstPolizei(f) || IstMilitär(f) || IstFeuerwehr(f) || IstKehrmaschine(f);
		}

		private EinfahrstatusResult CheckAmsterdamA10(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			// The 2022 ban on M2/M3 diesel of Euro 5 or worse is tested before the date split, so
			// it applies no matter which branch below would run.
			if (date.Year >= 2022 && IstDiesel(f))
				if (IstM2(f) || IstM3(f))
					if (Euro5UndSchlechter(f))
						return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// From 2020-11-01 this block always returns, so the first-registration rules further
			// down only apply to earlier dates. Example: an N1 diesel with Euro 4 on 2021-06-01 is
			// not Euro 3 or worse and the date is before 2022, so the result is Erlaubt.
			if (date >= new DateTime(2020, 11, 1))
			{
				if (IstM(f) || IstN(f))
					if (IstDiesel(f) && Euro3UndSchlechter(f))
						return new EinfahrstatusResult(Einfahrstatus.Verboten);

				if (date >= new DateTime(2022, 1, 1))
					if ((IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) && IstDiesel(f) && Euro5UndSchlechter(f))
						return new EinfahrstatusResult(Einfahrstatus.Verboten);

				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
			}

			// The first registration is demanded only on this pre-2020-11-01 path, because only
			// these rules read it.
			validator.AssureOrFail(Fahrzeugeigenschaft.Erstzulassung);
			// && binds tighter than ||, so the taxi clause groups as M1 && taxi && registered
			// before 2009. Example: an M2 diesel registered in 2004 is Verboten before 2020-11-01.
			if (IstDiesel(f))
				if ((IstM1(f) && IstTaxi(f) && ZugelassenVorJahr(f, 2009) || ((IstM2(f) || IstM3(f)) && ZugelassenVorJahr(f, 2005)) || (IstN1(f) && ZugelassenVorJahr(f, 2000)) || ((IstN2(f) || IstN3(f)) && Euro3UndSchlechter(f))))
					return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckAmsterdamStadt(FahrzeugViewModel f)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Erstzulassung);

			// This rule does not depend on the date: an L1 vehicle registered before 2011 is
			// banned with any fuel except electric.
			if (IstL1(f) && ZugelassenVorJahr(f, 2011) && !IstElektro(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckArnheim(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);
			
			// This ban runs before the exemption for disabled drivers' vehicles, so such an N2
			// diesel of Euro 5 or worse is still Verboten from 2022.
			if (date.Year >= 2022 && IstDiesel(f) && (IstN2(f) || IstN3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			if (date >= new DateTime(2020, 10, 29))
			{
				if (IstBehindertenfahrzeug(f))
					return EinfahrstatusResult.ErlaubnisSonderrecht();
				// A Euro 3 vehicle passes only with a particulate retrofit. Euro 2 or worse is
				// banned regardless of retrofit.
				if (IstDiesel(f) && (IstM1(f) || IstN(f)) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
					return new EinfahrstatusResult(Einfahrstatus.Verboten);
			}
			// This rule is checked on every date, including after 2020-10-29 when none of the
			// rules above matched.
			if (IstDiesel(f) && ((IstM1(f) && ZugelassenVorJahr(f, 2005) && !NachrüstungPM(f)) || ((IstN2(f) || IstN3(f)) && (Euro3(f) && !NachrüstungPM(f) || Euro2UndSchlechter(f)))))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckEindhoven(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			if (date.Year >= 2022 && IstDiesel(f) && (IstM2(f) || IstM3(f)) && Euro5UndSchlechter(f)) 
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// The M2/M3 rules are checked here first, and the N2/N3 rules come from
			// CheckZonenbündel1.
			if (date.Year >= 2021 && (IstM2(f) || IstM3(f)) && IstDiesel(f) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return CheckZonenbündel1(f, date);
		}

		private EinfahrstatusResult CheckDenHaagZentrum(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			if (date.Year >= 2022 && IstDiesel(f) && (IstM2(f) || IstM3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// From 2021-07-01, M1 and every N class of diesel that is Euro 3 without retrofit, or
			// Euro 2 or worse, is Verboten. Other vehicles fall through to CheckZonenbündel1.
			if (date >= new DateTime(2021, 7, 1) && (IstM1(f) || IstN(f)) && IstDiesel(f) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return CheckZonenbündel1(f, date);
		}

		private EinfahrstatusResult CheckHerzogenbusch(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			if (date.Year >= 2022 && IstDiesel(f) && (IstM2(f) || IstM3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			return CheckZonenbündel1(f, date);
		}

		private EinfahrstatusResult CheckZonenbündel1(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			if (date.Year >= 2022 && IstDiesel(f) && (IstN2(f) || IstN3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// From 2022 only the Euro-5-or-worse test above applies. The Euro 3/retrofit rule is
			// applied only to earlier years.
			if (date.Year < 2022)
			{
				if (IstDiesel(f) && (IstN2(f) || IstN3(f)) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
					return new EinfahrstatusResult(Einfahrstatus.Verboten);
			}
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckGroningen(FahrzeugViewModel f, DateTime time)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);
			
			// Only the hour is read, so non-electric vehicles may enter only from 05:00 to 11:59.
			// Example: 12:00 gives Hour 12, which is ≥ 12, so Verboten; 04:59 gives Hour 4, which
			// is < 5, so Verboten.
			if ((time.Hour < 5 || time.Hour >= 12) && !IstElektro(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckRotterdamMaasvlakte(FahrzeugViewModel f, DateTime date)
		{
			// The registration is looked up first so that even the exemption result can report it.
			// Registrierungen entries are matched by the Id of Item1.
			bool hatRotterdamPlakette = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.NiederlandeRotterdamMaasvlakte);

			if (FälltUnterGenerelleAusnahmen(f, date))
				return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(hatRotterdamPlakette);

			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff);

			// Only N2/N3 diesel vehicles without the registration are banned here. Every other
			// vehicle gets a permitting result carrying the registration flag.
			if (IstDiesel(f) && (IstN2(f) || IstN3(f)) && !hatRotterdamPlakette)
				return EinfahrstatusResult.VerbotRegistrierung(hatRotterdamPlakette, true);
			return EinfahrstatusResult.ErlaubnisRegistrierung(hatRotterdamPlakette, true);
		}

		private EinfahrstatusResult CheckRotterdamStadt(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			// All four properties are required even though the rules from 2020 on read no first
			// registration.
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

			if (date.Year >= 2022 && IstDiesel(f) && (IstN2(f) || IstN3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// From 2020-01-01 this block always returns, so the older rule below only applies to
			// earlier dates.
			if (date >= new DateTime(2020, 1, 1))
			{
				if (IstDiesel(f))
					if ((IstN2(f) || IstN3(f)) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
			}
			// Before 2020: diesel vehicles that are not 40-year Oldtimers are banned if they are
			// passenger, off-road, motorhome or N1 vehicles registered before 2001 without
			// retrofit, or if they are N2/N3 vehicles that are Euro 3 without retrofit or Euro 2
			// or worse.
			if (IstDiesel(f) && !OldtimerÄlterAlsJahre(f, 40, date) && ((IstPkw(f) || IstGeländewagen(f) || IstWohnmobil(f) || IstN1(f)) && ZugelassenVorJahr(f, 2001) && !NachrüstungPM(f) || ((IstN2(f) || IstN3(f)) && (Euro3(f) && !NachrüstungPM(f) || Euro2UndSchlechter(f)))))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckUtrecht(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

			if (date.Year >= 2022 && IstDiesel(f) && (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// From 2021-04-01 this block returns, which ends the L-category ban below. Example: a
			// petrol L3 is Erlaubt on 2021-05-01 but Verboten on 2020-06-01.
			if (date >= new DateTime(2021, 4, 1))
			{
				if (IstDiesel(f) && (IstM1(f) || IstN(f)) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
					return new EinfahrstatusResult(Einfahrstatus.Verboten);
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
			}
			if (date >= new DateTime(2020, 1, 1))
			{
				if ((IstL1(f) || IstL2(f) || IstL3(f) || IstL4(f) || IstL5(f)) && !IstElektro(f) && !IstWasserstoff(f))
					return new EinfahrstatusResult(Einfahrstatus.Verboten);
			}
			// This rule is reached only for dates before 2021-04-01.
			if (IstDiesel(f) && (((IstM1(f) || IstN1(f)) && ZugelassenVorJahr(f, 2001) && !NachrüstungPM(f)) || ((IstN2(f) || IstN3(f)) && (Euro3(f) && !NachrüstungPM(f) || Euro2UndSchlechter(f)))))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckMaastricht(FahrzeugViewModel f, DateTime date)
		{
			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

			if (date.Year >= 2022 && IstDiesel(f) && (IstN2(f) || IstN3(f)) && Euro5UndSchlechter(f))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);

			// This Euro 3/retrofit rule for N2/N3 applies on every date, alongside the 2022 Euro 5
			// ban.
			if (IstDiesel(f) && (IstN2(f) || IstN3(f)) && ((Euro3(f) && !NachrüstungPM(f)) || Euro2UndSchlechter(f)))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}

		private EinfahrstatusResult CheckDenHaagStadt(FahrzeugViewModel f, DateTime date)
		{
			// Before 2020-12-01 the result is Erlaubt without validating any vehicle property.
			if (date < new DateTime(2020, 12, 1))
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

			var validator = new FahrzeugRequirementValidator(f);
			validator.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Erstzulassung);

			if ((IstL1(f) || IstL2(f)) && ZugelassenVorJahr(f, 2011) && (IstBenzin(f) || IstDiesel(f)))
				return new EinfahrstatusResult(Einfahrstatus.Verboten);
			return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
		}
	}
}
