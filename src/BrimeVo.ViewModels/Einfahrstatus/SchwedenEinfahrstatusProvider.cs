/*
 * Decides for Swedish zones whether a vehicle may enter on a given date. DetermineEinfahrstatus
 * sends zone 2696 to CheckStockholmHornsgatan before any general exemption is checked. Otherwise
 * exempt vehicle groups get a special-right permission, zone 1240 goes to CheckStockholm and every
 * other zone to CheckSchwedischeZonen. CheckStockholm reuses CheckSchwedischeZonen until 2029, so
 * both share the same age and emission rules. Required vehicle properties are asserted with
 * FahrzeugRequirementValidator before the checks that read them.
 */
using BrimeVo.Models;
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    public class SchwedenEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            // Hornsgatan is routed before the general exemptions because it applies its own list,
            // which also covers vehicles for the disabled and yields a plain Erlaubt rather than a
            // special-right result.
            if (zone.Id == 2696) return CheckStockholmHornsgatan(fahrzeug, date);
            if (FälltUnterGenerelleAusnahmen(fahrzeug, date)) return EinfahrstatusResult.ErlaubnisSonderrecht();
            if (zone.Id == 1240) return CheckStockholm(fahrzeug, date);
            return CheckSchwedischeZonen(fahrzeug, date);
        }

        /// <summary>
        /// Vehicle groups that pass every Swedish zone except Hornsgatan; the oldtimer test gets 30
        /// and the requested date.
        /// </summary>
        private bool FälltUnterGenerelleAusnahmen(FahrzeugViewModel f, DateTime date)
        {
            return IstPolizei(f)
                || IstZoll(f)
                || IstKüstenwache(f)
                || IstArzt(f)
                || IstKrankenschwester(f)
                || IstHebamme(f)
                || IstTierarzt(f)
                || IstKrankentransport(f)
                || IstFeuerwehr(f)
                || IstKrankenwagen(f)
                || IstMilitär(f)
                || IstMobilerKran(f)
                || OldtimerÄlterAlsJahre(f, 30, date);
        }

        private EinfahrstatusResult CheckSchwedischeZonen(FahrzeugViewModel f, DateTime date)
        {
            if (date.Year >= 2021)
            {
                new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm
                    | Fahrzeugeigenschaft.Erstzulassung | Fahrzeugeigenschaft.Gewicht);
                // From 2021, Euro 6 or better, electric and hydrogen vehicles always pass;
                // non-hybrid natural gas vehicles pass only through 2025.
                if (Euro6UndBesser(f) || IstElektro(f) || IstWasserstoff(f) || (IstErdgas(f) && !IstHybrid(f) && date.Year < 2026)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
                // Age counts from the first 1 January on or after first registration: 2015-06-10
                // becomes 2016-01-01, so in 2024 years is 8 and an M2, M3, N2 or N3 vehicle of
                // 3500 kg or more is banned; a registration on 2016-01-01 is kept as is.
                var eDatum = f.Erstzulassung.Value.Day <= 1 && f.Erstzulassung.Value.Month <= 1 ? f.Erstzulassung.Value : new DateTime(f.Erstzulassung.Value.Year + 1, 1, 1);
                var years = date.Year - eDatum.Year;
                if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) if (GewichtGrößerGleichKg(f, 3500) && years >= 8) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            }

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Gewicht);
            // Before 2021 hybrids get no fuel exemption and fall through to the weight and Euro 4
            // test.
            if (!IstHybrid(f)) if (IstElektro(f) || IstWasserstoff(f) || IstErdgas(f)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            if (IstM2(f) || IstM3(f) || IstN2(f) || IstN3(f)) if (GewichtGrößerGleichKg(f, 3500) && Euro4UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        private EinfahrstatusResult CheckStockholmHornsgatan(FahrzeugViewModel f, DateTime date)
        {
            // Before 15 January 2020 every vehicle may enter, and no vehicle property is asserted.
            if (date < new DateTime(2020, 1, 15)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            if (IstArzt(f) || IstFeuerwehr(f) || IstHebamme(f) || IstKrankenschwester(f) || IstKrankentransport(f) || IstKrankenwagen(f) ||
                IstKüstenwache(f) || IstMilitär(f) || IstMobilerKran(f) || OldtimerÄlterAlsJahre(f, 30, date) || IstPolizei(f) || IstTierarzt(f) ||
                IstZoll(f) || IstBehindertenfahrzeug(f)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            // Only M1, M2 and N1 vehicles face fuel rules here; all other classes pass.
            if (IstM1(f) || IstM2(f) || IstN1(f))
            {
                if (IstDiesel(f))
                {
                    // A NOx retrofit lowers the ban threshold from Euro 4 to Euro 3: a retrofitted
                    // Euro 4 diesel passes, one without retrofit is banned. The particle retrofit
                    // works the same way for petrol, LPG and gas.
                    if (NachrüstungNOx(f) && Euro3UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    if (!NachrüstungNOx(f) && Euro4UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
                if (IstBenzin(f) || IstLPG(f) || IstErdgas(f))
                {
                    if (NachrüstungPM(f) && Euro3UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                    if (!NachrüstungPM(f) && Euro4UndSchlechter(f)) return new EinfahrstatusResult(Einfahrstatus.Verboten);
                }
            }
            return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
        }

        private EinfahrstatusResult CheckStockholm(FahrzeugViewModel f, DateTime date)
        {
            // From 2030 only electric and hydrogen vehicles may enter, whatever their age or Euro
            // norm.
            if (date.Year < 2030) return CheckSchwedischeZonen(f, date);

            new FahrzeugRequirementValidator(f).AssureOrFail(Fahrzeugeigenschaft.Kraftstoff);
            if (IstElektro(f) || IstWasserstoff(f)) return new EinfahrstatusResult(Einfahrstatus.Erlaubt);
            return new EinfahrstatusResult(Einfahrstatus.Verboten);
        }
    }
}
