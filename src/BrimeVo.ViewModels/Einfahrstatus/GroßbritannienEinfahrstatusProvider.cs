/*
 * Decides entry status for the British zones this provider knows: DetermineEinfahrstatus maps each
 * zone id to one private check, and some ids share a check and differ only in a start date tested
 * in the switch. Most checks run in the same order. They return Erlaubt before the zone's start
 * date and a special-right result for listed service or special vehicles. Next they require the
 * needed properties via FahrzeugRequirementValidator.AssureOrFail, then ban by vehicle class, fuel
 * and Euro norm, where retrofits shift the threshold. The London LEZ and ULEZ checks also look for
 * a matching registration in f.Registrierungen and pass it into their result. The first matching
 * branch wins, so reordering branches changes outcomes.
 */
using System;
using BrimeVo.Data;
using System.Linq;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class GroßbritannienEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            // Unknown ids throw NotImplementedException with the zone title; callers must route
            // only British zones here.
            switch (zone.Id)
            {
                case 1213: // Zonenbündel 1
                case 1219: 
                    return CheckZonenbündel1(fahrzeug);

                case 1214: // Zonenbündel 4
                    // CheckZonenbündel4 has no date gate of its own, so every id routed to it must
                    // test its start date here before delegating.
                    if (date < new DateTime(2018, 12, 31))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                    }
                    return CheckZonenbündel4(fahrzeug, date);

                case 3146: // Zonenbündel 4
                case 3155:
                case 3164:
                case 3173:
                    if (date < new DateTime(2022, 5, 30))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                    }
                    return CheckZonenbündel4(fahrzeug, date);

                case 3182: // Bradford
                    return CheckBradford(fahrzeug, date);

                case 10972: // Zonenbündel 5
                    if (date < new DateTime(2023, 1, 30))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                    }
                    // CheckZonenbündel5 also has no date gate; each of its ids tests its own start
                    // date in the switch.
                    return CheckZonenbündel5(fahrzeug, date);

                case 10981:
                    if (date < new DateTime(2023, 2, 27))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                    }
                    return CheckZonenbündel5(fahrzeug, date);

                case 1217: // Zonenbündel 2
                case 1218:
                    return CheckZonenbündel2(fahrzeug);


                case 1210: // London LEZ
                    return CheckLondonLEZ(fahrzeug);

                case 1215: // London ULEZ
                    return CheckLondonULEZ(fahrzeug, date);

                case 1216: // London ZEZ
                    return CheckLondonZEZ(fahrzeug, date);

                case 1940: // Bath
                    return CheckBath(fahrzeug, date);

                case 1949: // Zonenbündel 3
                    // Bundles 3 and 3a share one check: 3a passes true so N1 vehicles are left out
                    // of the ban, and it uses a later start date.
                    return CheckZonenbündel3(fahrzeug, date, false, new DateTime(2020, 9, 14));

                case 1958: // Zonenbündel 3a
                      return CheckZonenbündel3(fahrzeug, date, true, new DateTime(2021, 1, 4));

                case 2651: // Portsmouth
                    return CheckPortsmouth(fahrzeug, date);

                case 2660: // Greater Manchester
                    return CheckGreaterManchester(fahrzeug, date);

                case 2804: // York
                    return CheckYork(fahrzeug, date);

                default:
                    throw new NotImplementedException("Kann Einfahrstatus nicht für unbekannte Zone " + zone.Titel + " bestimmen.");
            }
        }

        // Zonenbündel 1: Exeter, Oxford, Bournemouth, Chester, Poole
        private EinfahrstatusResult CheckZonenbündel1(FahrzeugViewModel f)
        {
            // Only public-transport vehicles are tested; every other vehicle passes without any
            // validation.
            if (IstÖpnv(f))
            {
                // Validation happens only inside this branch, so other vehicles with missing data
                // still pass.
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

                if (IstDiesel(f) && Euro4UndSchlechter(f) && !NachrüstungPM(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Zonenbündel 2: Leeds, Newcastle 
        private EinfahrstatusResult CheckZonenbündel2(FahrzeugViewModel f)
        {
            // Same shape as bundle 1, but the diesel limit is Euro 2 or worse, so a Euro 3 or Euro
            // 4 diesel bus passes here.
            if (IstÖpnv(f))
            {
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

                if (IstDiesel(f) && Euro2UndSchlechter(f) && !NachrüstungPM(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Glasgow, Leicester, Zonenbündel 4 (Oxford, Bristol, Brighton, Aberdeen, Portsmouth, Warrington, Plymouth, Sheffield, Avon, Stockton-on-Tees, Basildon, Southampton)
        private EinfahrstatusResult CheckZonenbündel4(FahrzeugViewModel f, DateTime date)
        {
            // One validator instance is kept so Erstzulassung can be required later, and only for
            // classic cars.
            var rule = new FahrzeugRequirementValidator(f);
            // Validation runs before the exemptions, so even exempt vehicles must have type, fuel
            // and Euro norm data.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart |
                Fahrzeugeigenschaft.Kraftstoff |
                Fahrzeugeigenschaft.Euronorm);

            // Every L and T vehicle is exempt here together with the listed service and
            // construction vehicles.
            if ((IstL(f)) || (IstT(f)) || (IstKrankenwagen(f)) || (IstPolizei(f)) || (IstFeuerwehr(f)) || (IstMilitär(f))
                || (IstArzt(f)) || (IstBehindertenfahrzeug(f)) || (IstMobilerKran(f)) || (IstBetonmischer(f)) || (IstKehrmaschine(f))
                || (IstBagger(f)) || (IstSchneepflug(f)))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            if (IstOldtimer(f))
            {
                // First registration is required only for classic cars, since only
                // OldtimerÄlterAlsJahre reads it; a classic that fails the 30-year test falls
                // through to the normal checks.
                rule.AssureOrFail(Fahrzeugeigenschaft.Erstzulassung);

                if (OldtimerÄlterAlsJahre(f, 30, date))
                {
                    return EinfahrstatusResult.ErlaubnisSonderrecht();
                }
            }

            // Only M and N vehicles can be banned; any other class reaches Erlaubt.
            if (IstM(f) || IstN(f))
            {
                if (IstDiesel(f))
                {
                    // A diesel at Euro 4 or worse is always banned and a Euro 5 diesel is banned
                    // unless NOx-retrofitted. For example, a retrofitted Euro 5 passes, and Euro 6
                    // passes.
                    if (Euro4UndSchlechter(f) || (Euro5(f) && !NachrüstungNOx(f)))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                // Petrol, LPG and natural gas share the Euro 3 or worse limit; both fuel blocks
                // run, so a vehicle flagged with two fuels can be banned by either.
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (Euro3UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // London LEZ
        private EinfahrstatusResult CheckLondonLEZ(FahrzeugViewModel f)
        {
            // True when any entry's Item1 id equals the LEZ registration id; the flag is passed to
            // every result factory below.
            bool istSonderrechtRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.GroßbritannienLondonLEZ);

            // Military vehicles, excavators and mobile cranes return before validation, so they
            // need no type or weight data.
            if (IstMilitär(f) || IstBagger(f) || IstMobilerKran(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(istSonderrechtRegistrierung);
            }

            var rule = new FahrzeugRequirementValidator(f);
            // Only type and weight are required at first; fuel, Euro norm and country are required
            // later, so weight-exempt vehicles never need them.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Gewicht);

            // Weight exemption up to 1205 kg for N1 and the listed special types: an N1 van of
            // 1205 kg returns here and one of 1206 kg continues.
            if (GewichtKleinerGleichKg(f, 1205) && (IstN1(f) || IstGeländewagen(f) || IstMotorisiertePferdekutsche(f) || IstAbschleppdienst(f) || IstLeichenwagen(f) || IstSchneepflug(f) || IstKehrmaschine(f) || IstBetonmischer(f) || IstFeuerwehr(f) || IstMüllwagen(f)))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(istSonderrechtRegistrierung);
            }

            // Campers and patient transport are exempt up to 2500 kg.
            if (GewichtKleinerGleichKg(f, 2500) && (IstWohnmobil(f) || IstKrankentransport(f)))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(istSonderrechtRegistrierung);
            }

            rule.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Zulassungsland);

            if (IstDiesel(f))
            {
                // A diesel reaches the ban test if it is registered outside Great Britain at any
                // Euro norm, if it weighs 3500 kg or less at Euro 2 or worse, or if it is at Euro
                // 3 or worse.
                if(!ZugelassenInLand(f, LandRepository.Großbritannien) || (GewichtKleinerGleichKg(f, 3500) && Euro2UndSchlechter(f)) || Euro3UndSchlechter(f))
                {
                    // Even then only listed types without a LEZ registration are banned. Passenger
                    // cars are banned only with one of the five special uses, while off-road
                    // vehicles, campers, M2, M3 and any N vehicle are banned directly; the inner
                    // && binds before ||.
                    if (!istSonderrechtRegistrierung && (IstPkw(f) && (IstLeichenwagen(f) || IstKrankentransport(f) || IstFeuerwehr(f) || IstPolizei(f) || IstMotorisiertePferdekutsche(f))
                                || IstGeländewagen(f) || IstWohnmobil(f) || IstM2(f) || IstM3(f) || IstN(f)))
                    {
                        // The first argument is always false here, since this branch requires
                        // istSonderrechtRegistrierung to be false.
                        return EinfahrstatusResult.VerbotRegistrierung(istSonderrechtRegistrierung, true);
                    }
                }
            }

            // Non-diesel vehicles and diesels that match no ban end here, still carrying the
            // registration flag.
            return EinfahrstatusResult.ErlaubnisRegistrierung(istSonderrechtRegistrierung, true);
        }

        // London ULEZ
        private EinfahrstatusResult CheckLondonULEZ(FahrzeugViewModel f, DateTime date)
        {
            // ab Stichtag
            if (date < new DateTime(2019, 4, 8))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            // Same lookup as the LEZ check, but against the ULEZ registration id.
            bool istSonderrechtRegistrierung = f.Registrierungen.Any(r => r.Item1.Id == RegistrierungRepository.GroßbritannienLondonULEZ);

            if (IstMilitär(f) || IstBagger(f) || IstMobilerKran(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(istSonderrechtRegistrierung);
            }

            var rule = new FahrzeugRequirementValidator(f);
            // Unlike the LEZ check, all five properties are required at once, so even the weight
            // exemption below needs fuel, norm and country.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Gewicht | Fahrzeugeigenschaft.Zulassungsland);

            if (GewichtKleinerGleichKg(f, 2500) && (IstWohnmobil(f) || IstKrankentransport(f)))
            {
                return EinfahrstatusResult.ErlaubnisSonderrechtRegistrierung(istSonderrechtRegistrierung);
            }

            if (ZugelassenInLand(f, LandRepository.Großbritannien))
            {
                // A GB-registered vehicle passes unless it is an L vehicle at Euro 2 or worse, an
                // M/N diesel at Euro 5 or worse, or an M/N petrol at Euro 3 or worse. For example,
                // a GB Euro 6 diesel car returns here.
                if (!((IstL(f) && Euro2UndSchlechter(f)) ||
                    ((IstM(f) || IstN(f)) && ((IstDiesel(f) && Euro5UndSchlechter(f)) || (IstBenzin(f) && Euro3UndSchlechter(f))))))
                {
                    return EinfahrstatusResult.ErlaubnisRegistrierung(istSonderrechtRegistrierung, true);
                }
            }

            // Reached by every vehicle registered outside Great Britain and by GB vehicles that
            // fail the norm test. L, M and N vehicles without a ULEZ registration are banned and
            // other classes pass, so a foreign Euro 6 car without a registration is banned.
            if (!istSonderrechtRegistrierung && (IstL(f) || IstM(f) || IstN(f)))
            {
                return EinfahrstatusResult.VerbotRegistrierung(istSonderrechtRegistrierung, true);
            }

            return EinfahrstatusResult.ErlaubnisRegistrierung(istSonderrechtRegistrierung, true);
        }

        // London ZEZ
        private EinfahrstatusResult CheckLondonZEZ(FahrzeugViewModel f, DateTime date)
        { 
            // Only the hour is compared, so restrictions apply on weekdays from 07:00 to 10:59 and
            // from 16:00 to 19:59; this zone has no start-date gate.
            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || date.Hour < 7 || 
                (date.Hour > 10 && date.Hour < 16) || date.Hour > 19)
        {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            var rule = new FahrzeugRequirementValidator(f);

            // Only fuel is required up front; CO2 is required only for hybrids.
            rule.AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);

            // A pure electric vehicle passes, and an electric hybrid passes only at 75 g CO2 or
            // less. Every non-electric vehicle of any class is banned during restricted hours.
            if (IstElektro(f))
            {
                if (!IstHybrid(f))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
                rule.AssureOrFail(Fahrzeugeigenschaft.CO2);

                if (CO2KleinerGleichGramm(f, 75))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }

        // Bath
        private EinfahrstatusResult CheckBath(FahrzeugViewModel f, DateTime date)
        {
            if (date < new DateTime(2020, 11, 4))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            var rule = new FahrzeugRequirementValidator(f);
            // Erstzulassung is required for all vehicles because the 40-year classic test below
            // runs for every vehicle, not just those flagged as classics.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            if (IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f) || IstMilitär(f) || IstBehindertenfahrzeug(f) || OldtimerÄlterAlsJahre(f, 40, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            // Only taxis, M2, M3 and N vehicles without an electric or hydrogen flag are tested;
            // other M1 cars always pass.
            if ((IstTaxi(f) || IstM2(f) || IstM3(f) || IstN(f)) && 
                    !IstElektro(f) && !IstWasserstoff(f))
            {
                if (IstDiesel(f))
                {
                    // With NOx retrofit a diesel is banned at Euro 4 or worse, without it at Euro
                    // 5 or worse. For example, a retrofitted Euro 5 diesel passes and an
                    // unretrofitted one is banned.
                    if (NachrüstungNOx(f) && Euro4UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungNOx(f) && Euro5UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    // A particle retrofit lowers the petrol, LPG and gas limit from Euro 3 or
                    // worse to Euro 2 or worse.
                    if (NachrüstungPM(f) && Euro2UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungPM(f) && Euro3UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Zonenbündel 3: Edingburgh, London1, London2, Nottingham, Birmingham
        // Zonenbundle 3a: London3
        private EinfahrstatusResult CheckZonenbündel3(FahrzeugViewModel f, DateTime date, bool istN1Erlaubt, DateTime gültigAb)
        {
            // gilt erst ab Stichtag
            if (date < gültigAb)
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            var rule = new FahrzeugRequirementValidator(f);
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            // Besides service vehicles, this exempts mobile cranes, concrete mixers, snowploughs,
            // show cars and classics passing the 40-year test.
            if (IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f) || IstMilitär(f) || IstBehindertenfahrzeug(f) || OldtimerÄlterAlsJahre(f, 40, date) || IstMobilerKran(f) || IstBetonmischer(f) || IstSchneepflug(f) || IstShowcar(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            // N1 is tested only when istN1Erlaubt is false; N2, N3 and every M vehicle are tested
            // in both variants.
            if (IstM(f) || (!istN1Erlaubt && IstN1(f)) || IstN2(f) || IstN3(f))
            {
                // Natural gas is not in this fuel list, so a gas-only vehicle passes here.
                if ((IstDiesel(f) || IstBenzin(f) || IstLPG(f)) && !IstElektro(f) && !IstWasserstoff(f))
                {
                    if (IstDiesel(f))
                    {
                        if (NachrüstungNOx(f) && Euro4UndSchlechter(f))
                        {
                            return new EinfahrstatusResult(Einfahrstatus.Verboten);
                        }
                        else if (!NachrüstungNOx(f) && Euro5UndSchlechter(f))
                        {
                            return new EinfahrstatusResult(Einfahrstatus.Verboten);
                        }
                    }
                    if (IstBenzin(f) || IstLPG(f))
                    {
                        if (NachrüstungPM(f) && Euro2UndSchlechter(f))
                        {
                            return new EinfahrstatusResult(Einfahrstatus.Verboten);
                        }
                        else if (!NachrüstungPM(f) && Euro3UndSchlechter(f))
                        {
                            return new EinfahrstatusResult(Einfahrstatus.Verboten);
                        }
                    }
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Portsmouth
        private EinfahrstatusResult CheckPortsmouth(FahrzeugViewModel f, DateTime date)
        {
            // ab Stichtag
            if (date < new DateTime(2021, 11, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Exemptions come before validation, so these vehicles need no type, fuel or norm
            // data.
            if (IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstPolizei(f) || IstBehindertenfahrzeug(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f)
                .AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

            // The tested classes are taxis, M2, M3, N2 and N3; N1 vans and other M1 cars pass.
            if ((IstTaxi(f) || IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) && 
                    !IstElektro(f) && !IstWasserstoff(f))
            {
                if (IstDiesel(f))
                {
                    if (NachrüstungNOx(f) && Euro4UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungNOx(f) && Euro5UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (NachrüstungPM(f) && Euro2UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungPM(f) && Euro3UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Greater Manchester
        private EinfahrstatusResult CheckGreaterManchester(FahrzeugViewModel f, DateTime date)
        {
            // ab Stichtag
            if (date < new DateTime(2026, 1, 1))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Exemptions here also cover towing vehicles, circus vehicles and classics passing the
            // 30-year test.
            if (IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstPolizei(f) ||
                IstBehindertenfahrzeug(f) || IstAbschleppdienst(f) || OldtimerÄlterAlsJahre(f, 30, date) || IstZirkuswagen(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f)
                    .AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung);

            // Same class and threshold rules as Bath, including all N classes and
            // retrofit-dependent limits.
            if ((IstTaxi(f) || IstM2(f) || IstM3(f) || IstN(f)) && 
                    !IstElektro(f) && !IstWasserstoff(f))
            {
                if (IstDiesel(f))
                {
                    if (NachrüstungNOx(f) && Euro4UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungNOx(f) && Euro5UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (NachrüstungPM(f) && Euro2UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                    else if (!NachrüstungPM(f) && Euro3UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
        
        // York
        private EinfahrstatusResult CheckYork(FahrzeugViewModel f, DateTime date)
        {
            // ab Stichtag
            if (date < new DateTime(2020, 1, 31))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            // Only four service types are exempt, and that happens before validation.
            if (IstPolizei(f) || IstKrankenwagen(f) || IstMilitär(f) || IstFeuerwehr(f))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            new FahrzeugRequirementValidator(f)
                    .AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

            // Electric or hydrogen vehicles pass first; of the rest, only M3 is restricted.
            if (IstElektro(f) || IstWasserstoff(f))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }
            if (IstM3(f))
            {
                // An M3 passes at Euro 6 or better, or at Euro 5 or better with NOx retrofit. For
                // example, an unretrofitted Euro 5 bus is banned.
                if (Euro6UndBesser(f) || (NachrüstungNOx(f) && Euro5UndBesser(f)))
                {
                    return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                }
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Bradford
        private EinfahrstatusResult CheckBradford(FahrzeugViewModel f, DateTime date)
        {
            // ab Stichtag
            if (date < new DateTime(2022, 5, 30))
            {
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            var rule = new FahrzeugRequirementValidator(f);
            // Validated before the exemptions, like bundle 4, so exempt vehicles still need type,
            // fuel and norm data.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm);

            if ((IstL(f)) || (IstT(f)) || (IstKrankenwagen(f)) || (IstPolizei(f)) || (IstFeuerwehr(f)) || (IstMilitär(f))
                || (IstArzt(f)) || (IstBehindertenfahrzeug(f)) || (IstMobilerKran(f)) || (IstBetonmischer(f)) || (IstKehrmaschine(f))
                || (IstBagger(f)) || (IstSchneepflug(f)))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }

            if (IstOldtimer(f))
            {
                rule.AssureOrFail(Fahrzeugeigenschaft.Erstzulassung);

                if (OldtimerÄlterAlsJahre(f, 30, date))
                {
                    return EinfahrstatusResult.ErlaubnisSonderrecht();
                }
            }

            // Larger classes and motorised horse-drawn carriages use the bundle 4 limits; M1 cars
            // are handled separately below.
            if (IstM2(f) || IstM3(f) || IstN(f) || IstMotorisiertePferdekutsche(f))
            {
                if (IstDiesel(f))
                {
                    if (Euro4UndSchlechter(f) || (Euro5(f) && !NachrüstungNOx(f)))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (Euro3UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }
            // M1 taxis and hire cars get stricter limits. A diesel is banned at Euro 5 or worse,
            // or at Euro 6 without NOx retrofit, and petrol, LPG or gas at Euro 4 or worse; a Euro
            // 6 diesel taxi without retrofit is banned.
            if (IstM1(f) && (IstTaxi(f) || IstMietwagen(f)))
            {
                if (IstDiesel(f))
                {
                    if (Euro5UndSchlechter(f) || (Euro6(f) && !NachrüstungNOx(f)))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (Euro4UndSchlechter(f))
                    {
                        return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    }
                }
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        // Basildon, Plymouth, Sheffield, Avon, Stockton-on-Tees, Southampton
        private EinfahrstatusResult CheckZonenbündel5(FahrzeugViewModel f, DateTime date)
        {
            var rule = new FahrzeugRequirementValidator(f);
            // All five properties are required before the exemptions, including weight for the
            // camper test below.
            rule.AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung | Fahrzeugeigenschaft.Gewicht);

            if (IstFeuerwehr(f) || IstKrankenwagen(f) || IstPolizei(f) || IstMilitär(f) || IstBehindertenfahrzeug(f) ||
                IstAbschleppdienst(f) || OldtimerÄlterAlsJahre(f, 40, date))
            {
                return EinfahrstatusResult.ErlaubnisSonderrecht();
            }
            // Campers count only above 3500 kg, and retrofits are not considered. A 4000 kg Euro 5
            // diesel camper is banned, while a 3500 kg one passes.
            if ((IstTaxi(f) || IstMietwagen(f) || (IstWohnmobil(f) && GewichtGrößerAlsKg(f, 3500)) || IstM2(f) || IstM3(f) || IstN(f)) && 
                (((IstDiesel(f) && Euro5UndSchlechter(f)) || ((IstBenzin(f) || IstLPG(f) || IstErdgas(f)) && Euro3UndSchlechter(f)))))
            {
                return new EinfahrstatusResult(Einfahrstatus.Verboten);
            }

            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }
    }
}
