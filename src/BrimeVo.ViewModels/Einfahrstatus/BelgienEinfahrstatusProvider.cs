/*
 * Decides whether a vehicle may enter one of three Belgian zones on a given date.
 * DetermineEinfahrstatus dispatches on the zone id to CheckAntwerpen, CheckBrüssel or CheckGent.
 * Antwerpen and Gent share AntwerpenGentShared, which differ only in a Gent start date and whether
 * Dutch-registered vehicles need a registration. Each check first grants special-rights
 * exemptions. Domestic vehicles are then judged by fuel and Euro norm against limits that tighten
 * in 2020 and 2025, and for Brussels diesel also in 2022. Foreign vehicles are decided only by a
 * matching registration.
 */
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Globals;
using BrimeVo.ViewModels;
using System;
using System.Linq;
using CommonServiceLocator;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class BelgienEinfahrstatusProvider : EinfahrstatusProvider
	{
		/// <summary>
		/// Every result gets a fresh ShopViewModel attached before it is returned. A zone id other
		/// than 425, 426 or 427 throws NotImplementedException, naming the zone title.
		/// </summary>
		public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
		{
			EinfahrstatusResult baseResult;
			switch (zone.Id)
			{
				case 425:
					baseResult = CheckAntwerpen(fahrzeug, date);
					break;

				case 426:
					baseResult = CheckBrüssel(fahrzeug, date);
					break;

				case 427:
					baseResult = CheckGent(fahrzeug, date);
					break;

				default:
					throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
			}

			baseResult.Shop = new ShopViewModel();
			return baseResult;
		}

		/// <summary>
		/// Holds the shared rules for Antwerpen and Gent. The flag decides whether Dutch-registered
		/// vehicles go through the emission checks like Belgian ones (false) or are handled like
		/// foreign vehicles that need the registration (true).
		/// </summary>
		private EinfahrstatusResult AntwerpenGentShared(FahrzeugViewModel f, DateTime date, bool niederländerBrauchenRegistrierung)
		{
			FahrzeugRequirementValidator requirements = new FahrzeugRequirementValidator(f);

			bool registrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.BelgienAntwerpenGent);

			// These vehicles are exempt before any property is asserted, so they get through this
			// branch even when fuel or Euro norm data is absent.
			if (IstMilitär(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f) || IstKrankentransport(f) || IstMobilerKran(f))
			{
				return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(registrierung);
			}

			requirements.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);

			// L-class vehicles are also exempt, but only after vehicle type and registration
			// country have been asserted.
			if (IstL(f))
			{
				return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(registrierung);
			}

			if (ZugelassenInLand(f, LandRepository.Belgien) || (ZugelassenInLand(f, LandRepository.Niederlande) && !niederländerBrauchenRegistrierung))
			{
				requirements.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

				// A non-hybrid electric or hydrogen vehicle is allowed outright. A hybrid is
				// allowed only below 50 g CO2; otherwise it falls through to the diesel and Euro
				// norm checks like a combustion vehicle.
				if (IstElektro(f) || IstWasserstoff(f))
				{
					if (IstHybrid(f))
					{
						requirements.AssureOrFail(Fahrzeugeigenschaft.CO2);

						if (CO2KleinerAlsGramm(f, 50))
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}

				// The diesel limits depend on the year. Before 2020, Euro 3 or worse is banned;
				// from 2020 to 2024, Euro 4 or worse; from 2025, Euro 5 or worse. Example: a Euro
				// 4 diesel in 2023 lands in the second band and is Verboten, while the same car in
				// 2019 is Erlaubt.
				if (IstDiesel(f))
				{
					if (date.Year < 2020)
					{
						if (Euro3UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else if (date.Year < 2025)
					{
						if (Euro4UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else
					{
						if (Euro5UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
				}

				// For all other fuels, only Euro 0 is banned before 2020, Euro 1 or worse from
				// 2020 to 2024, and Euro 2 or worse from 2025.
				if (date.Year < 2020)
				{
					if (Euro0(f))
					{
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}
				else if (date.Year < 2025)
				{
					if (Euro1UndSchlechter(f))
					{
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}
				else
				{
					if (Euro2UndSchlechter(f))
					{
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}
			}
			else
			{
				// Vehicles not covered above are judged only by whether a registration with the
				// matching id exists.
				if (registrierung)
				{
					return EinfahrstatusResult.ErlaubnisRegistrierung(registrierung, true);
				}
				else
				{
					return EinfahrstatusResult.VerbotRegistrierung(registrierung, true);
				}
			}
		}

		private EinfahrstatusResult CheckAntwerpen(FahrzeugViewModel f, DateTime date)
		{
			return AntwerpenGentShared(f, date, false);
		}

		private EinfahrstatusResult CheckGent(FahrzeugViewModel f, DateTime date)
		{
			// Before 1 January 2020, Gent allows everything without reading any vehicle data, so
			// the shared method's pre-2020 bands are only reached for Antwerpen.
			if (date < new DateTime(2020, 1, 1))
			{
				return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
			}

			return AntwerpenGentShared(f, date, true);
		}

		private EinfahrstatusResult CheckBrüssel(FahrzeugViewModel f, DateTime date)
		{
			FahrzeugRequirementValidator requirements = new FahrzeugRequirementValidator(f);

			bool registrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.BelgienBrüssel);

			// Unlike AntwerpenGentShared, this exemption list has no mobile-crane check.
			if (IstMilitär(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f) || IstKrankentransport(f))
			{
				return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(registrierung);
			}

			// A historic vehicle is exempt only if it is registered in Belgium and is older than
			// 30 years at the given date. Otherwise it continues through the normal checks below.
			if (IstOldtimer(f))
			{
				requirements.AssureOrFail(Fahrzeugeigenschaft.Erstzulassung | Fahrzeugeigenschaft.Zulassungsland);
				if (ZugelassenInLand(f, LandRepository.Belgien) && OldtimerÄlterAlsJahre(f, 30, date))
				{
					return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(registrierung);
				}
			}

			requirements.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland);

			// L, N2 and N3 vehicles are exempt only while the year is below 2025; T vehicles are
			// exempt at any date.
			if (((date.Year < 2025) && (IstL(f) || IstN2(f) || IstN3(f))) || IstT(f))
			{
				return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(registrierung);
			}

			// Dutch vehicles are treated like Belgian ones from 21 June 2019 on. Before that date
			// they fall into the registration branch.
			if (ZugelassenInLand(f, LandRepository.Belgien) || (ZugelassenInLand(f, LandRepository.Niederlande) && date >= new DateTime(2019, 6, 21)))
			{
				requirements.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

				if (IstElektro(f) || IstWasserstoff(f))
				{
					if (IstHybrid(f))
					{
						requirements.AssureOrFail(Fahrzeugeigenschaft.CO2);

						if (CO2KleinerAlsGramm(f, 50))
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}

				// The Brussels diesel limits run by year. Before 2020, Euro 2 or worse is banned;
				// in 2020 and 2021, Euro 3 or worse; from 2022 to 2024, Euro 4 or worse; from
				// 2025, Euro 5 or worse. Example: a Euro 3 diesel is Erlaubt in 2019 but Verboten
				// in 2021.
				if (IstDiesel(f))
				{
					if (date.Year < 2020)
					{
						if (Euro2UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else if (date.Year < 2022)
					{
						if (Euro3UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else if (date.Year < 2025)
					{
						if (Euro4UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
					else
					{
						if (Euro5UndSchlechter(f))
						{
							return new EinfahrstatusResult(Einfahrstatus.Verboten);
						}
						else
						{
							return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
						}
					}
				}

				// Vehicles that are neither diesel nor allowed as electric face these limits: Euro
				// 1 or worse is banned until 2024, and Euro 2 or worse from 2025.
				if (date.Year < 2025)
				{
					if (Euro1UndSchlechter(f))
					{
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}
				else
				{
					if (Euro2UndSchlechter(f))
					{
						return new EinfahrstatusResult(Einfahrstatus.Verboten);
					}
					else
					{
						return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
					}
				}
			}
			else
			{
				if (registrierung)
				{
					return EinfahrstatusResult.ErlaubnisRegistrierung(registrierung, true);
				}
				else
				{
					return EinfahrstatusResult.VerbotRegistrierung(registrierung, true);
				}
			}
		}
	}
}
