/*
 * Serves as the base for rules that decide whether a vehicle may enter a zone on a given date.
 * Subclasses implement DetermineEinfahrstatus by combining the protected delegate fields, which
 * test a FahrzeugViewModel's fuel, vehicle-type, emission-norm, weight, registration, CO2,
 * country, special-property and plate data. They can also call ElternzoneHatFahrverbot, which
 * reads the parent zone's time-based message from the database. The delegates keep no state
 * between calls and can be combined in any order, while the helper opens and disposes its own
 * repositories on every call.
 */
using BrimeVo.Data;
using System;
using System.Linq;
using BrimeVo.Models;
namespace BrimeVo.ViewModels.Einfahrstatus
{
    /// <summary>
    /// Holds no mutable state; each delegate field is assigned once per instance and only reads the
    /// vehicle passed to it.
    /// </summary>
    public abstract class EinfahrstatusProvider
    {
        /// <summary>
        /// Implemented per rule set; callers get an EinfahrstatusResult for the given zone, vehicle
        /// and date.
        /// </summary>
        public abstract EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date);

        /// <summary>
        /// Checks only the direct parent of zoneId; a grandparent zone is not consulted. Returns
        /// false when the zone is not found, because the ?. yields null just as a zone without
        /// ElternzoneId does.
        /// </summary>
        protected bool ElternzoneHatFahrverbot(int zoneId, int plaketteId, int fahrzeugartId, DateTime date)
        {
            // All three repositories are created per call and disposed when the using block ends,
            // so nothing is cached between calls.
            using (var zoneRepository = new ZoneRepository())
            using (var meldungenRepository = new ZonenmeldungZeitlichRepository())
            using (var zonenstatusRepository = new ZonenstatusRepository())
            {
                var parentZoneId = zoneRepository.GetById(zoneId)?.ElternzoneId;

                if (parentZoneId == null)
                {
                    return false;
                }

                // The message is looked up for the parent zone but with the caller's plakette,
                // vehicle type and date, so a ban in the parent applies only for that same
                // combination.
                var parentZonenmeldung = meldungenRepository.GetByZoneAndPlaketteAndFahrzeugartAndDate(parentZoneId.Value, plaketteId, fahrzeugartId, date);

                // All three conditions must hold: a message exists, its status id equals the id
                // stored for Fahrverbot, and it does not lift a message. Because of
                // short-circuiting, GetIdByStatus runs only when a message was found.
                if (parentZonenmeldung != null && parentZonenmeldung.ZonenstatusId == zonenstatusRepository.GetIdByStatus(ZonenstatusEnum.Fahrverbot) && parentZonenmeldung.HebtZonenmeldungAuf == false)
                {
                    return true;
                }

                return false;
            }
        }

        // Kraftstoff
        protected readonly Func<FahrzeugViewModel, bool> IstHybrid = f => (f.Kraftstoff2Id != 0);
        /// <summary>
        /// Each fuel test matches the code against both KraftstoffId and Kraftstoff2Id, so a
        /// vehicle with two fuels can satisfy several of these predicates at once.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> IstDiesel = f => (f.KraftstoffId == 501 || f.Kraftstoff2Id == 501 || f.KraftstoffId == 697 || f.Kraftstoff2Id == 697);
        /// <summary>
        /// Code 696 appears here and in IstBioethanol, so a vehicle with that code satisfies both
        /// predicates.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> IstBenzin = f => (f.KraftstoffId == 513 || f.Kraftstoff2Id == 513 || f.KraftstoffId == 696 || f.Kraftstoff2Id == 696);
        protected readonly Func<FahrzeugViewModel, bool> IstElektro = f => (f.KraftstoffId == 477 || f.Kraftstoff2Id == 477);
        protected readonly Func<FahrzeugViewModel, bool> IstWasserstoff = f => (f.KraftstoffId == 526 || f.Kraftstoff2Id == 526);
        protected readonly Func<FahrzeugViewModel, bool> IstErdgas = f => (f.KraftstoffId == 489 || f.Kraftstoff2Id == 489);
        protected readonly Func<FahrzeugViewModel, bool> IstLPG = f => (f.KraftstoffId == 525 || f.Kraftstoff2Id == 525);
        protected readonly Func<FahrzeugViewModel, bool> IstBioethanol = f => (f.KraftstoffId == 696 || f.Kraftstoff2Id == 696);

        // Fahrzeugart
        protected readonly Func<FahrzeugViewModel, bool> IstL = f => new[] { 1, 4, 2, 3, 5, 6, 7 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstL1 = f => f.FahrzeugartId == 1;
        protected readonly Func<FahrzeugViewModel, bool> IstL2 = f => f.FahrzeugartId == 4;
        protected readonly Func<FahrzeugViewModel, bool> IstL3 = f => f.FahrzeugartId == 2;
        protected readonly Func<FahrzeugViewModel, bool> IstL4 = f => f.FahrzeugartId == 3;
        protected readonly Func<FahrzeugViewModel, bool> IstL5 = f => f.FahrzeugartId == 5;
        protected readonly Func<FahrzeugViewModel, bool> IstL6 = f => f.FahrzeugartId == 6;
        protected readonly Func<FahrzeugViewModel, bool> IstL7 = f => f.FahrzeugartId == 7;
        /// <summary>
        /// Union of IstM1, IstM2 and IstM3; IstM1 in turn covers IstPkw (8), IstWohnmobil (9, 10)
        /// and IstGeländewagen (199).
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> IstM = f => new[] { 8, 9, 10, 199, 11, 12 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstM1 = f => new[] { 8, 9, 10, 199 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstPkw = f => f.FahrzeugartId == 8;
        protected readonly Func<FahrzeugViewModel, bool> IstGeländewagen = f => f.FahrzeugartId == 199;
        protected readonly Func<FahrzeugViewModel, bool> IstWohnmobil = f => new[] { 9, 10 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstM2 = f => f.FahrzeugartId == 11;
        protected readonly Func<FahrzeugViewModel, bool> IstM3 = f => f.FahrzeugartId == 12;
        /// <summary>
        /// Union of IstN1, IstN2 and IstN3; IstN2 alone spans two ids.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> IstN = f => new[] { 13, 15, 14, 16 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstN1 = f => f.FahrzeugartId == 13;
        protected readonly Func<FahrzeugViewModel, bool> IstN2 = f => new[] { 15, 14 }.Contains(f.FahrzeugartId);
        protected readonly Func<FahrzeugViewModel, bool> IstN3 = f => f.FahrzeugartId == 16;
        protected readonly Func<FahrzeugViewModel, bool> IstT = f => f.FahrzeugartId == 81;

        // Euronorm
        protected readonly Func<FahrzeugViewModel, bool> Euro0 = f => f.EuronormId == 1;
        protected readonly Func<FahrzeugViewModel, bool> Euro1UndSchlechter = f => new[] { 1, 2 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro2UndSchlechter = f => new[] { 1, 2, 3 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro3 = f => f.EuronormId == 4;
        protected readonly Func<FahrzeugViewModel, bool> Euro3UndSchlechter = f => new[] { 1, 2, 3, 4 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro4 = f => f.EuronormId == 5;
        protected readonly Func<FahrzeugViewModel, bool> Euro4UndSchlechter = f => new[] { 1, 2, 3, 4, 5 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro4UndBesser = f => new[] { 5, 6, 7, 8 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro5 = f => f.EuronormId == 6;
        protected readonly Func<FahrzeugViewModel, bool> Euro5UndSchlechter = f => new[] { 1, 2, 3, 4, 5, 6 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro5UndBesser = f => new[] { 6, 7, 8 }.Contains(f.EuronormId);
        protected readonly Func<FahrzeugViewModel, bool> Euro6 = f => f.EuronormId == 7;
        /// <summary>
        /// Id 8 appears only in the "UndBesser" sets and has no single-level predicate of its own.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> Euro6UndBesser = f => new[] { 7, 8 }.Contains(f.EuronormId);

        // Partikelfilter-Nachrüstung und NOx-Nachrüstung
        protected readonly Func<FahrzeugViewModel, bool> NachrüstungPM = f => f.NachrüstungPM;
        protected readonly Func<FahrzeugViewModel, bool> NachrüstungNOx = f => f.NachrüstungNOx;
        // Gewicht
        protected readonly Func<FahrzeugViewModel, int, bool> GewichtKleinerGleichKg = (f, kg) => f.Gewicht <= kg;
        protected readonly Func<FahrzeugViewModel, int, bool> GewichtGrößerGleichKg = (f, kg) => f.Gewicht >= kg;
        protected readonly Func<FahrzeugViewModel, int, bool> GewichtGrößerAlsKg = (f, kg) => f.Gewicht > kg;
        // Zulassung
        protected readonly Func<FahrzeugViewModel, int, bool> ZugelassenVorJahr = (f, jahr) => f.Erstzulassung < new DateTime(jahr, 1, 1);
        protected readonly Func<FahrzeugViewModel, DateTime, bool> ZugelassenVorDatum = (f, datum) => f.Erstzulassung < datum;
        protected readonly Func<FahrzeugViewModel, int, bool> ZugelassenInOderNachJahr = (f, jahr) => f.Erstzulassung >= new DateTime(jahr, 1, 1);
        protected readonly Func<FahrzeugViewModel, DateTime, bool> ZugelassenAbDatum = (f, datum) => f.Erstzulassung >= datum;
        // Oldtimer
        protected readonly Func<FahrzeugViewModel, int, DateTime, bool> OldtimerÄlterAlsJahre = (f, jahre, date) => date.AddYears(-jahre) >= f.Erstzulassung && f.Sondereigenschaften.Any(s => s.Id == 5);
        // CO2
        protected readonly Func<FahrzeugViewModel, int, bool> CO2KleinerAlsGramm = (f, g) => f.CO2 < g;
        protected readonly Func<FahrzeugViewModel, int, bool> CO2GrößerAlsGramm = (f, g) => f.CO2 > g;
        /// <summary>
        /// The HasValue check is needed because !(null &gt; g) would be true and would let vehicles
        /// without a CO2 value pass.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, int, bool> CO2KleinerGleichGramm = (f, g) => f.CO2.HasValue && !(f.CO2 > g);
        // Zulassungsland
        protected readonly Func<FahrzeugViewModel, int, bool> ZugelassenInLand = (f, landId) => f.ZulassungslandId == landId;

        // Sondereigenschaften
        protected readonly Func<FahrzeugViewModel, bool> IstAbschleppdienst = f => f.Sondereigenschaften.Any(s => s.Id == 31);
        protected readonly Func<FahrzeugViewModel, bool> IstArzt = f => f.Sondereigenschaften.Any(s => s.Id == 2);
        protected readonly Func<FahrzeugViewModel, bool> IstBagger = f => f.Sondereigenschaften.Any(s => s.Id == 9);
        protected readonly Func<FahrzeugViewModel, bool> IstBehindertenfahrzeug = f => f.Sondereigenschaften.Any(s => s.Id == 10);
        protected readonly Func<FahrzeugViewModel, bool> IstBetonmischer = f => f.Sondereigenschaften.Any(s => s.Id == 11);
        protected readonly Func<FahrzeugViewModel, bool> IstFahrgemeinschaft = f => f.Sondereigenschaften.Any(s => s.Id == 283);
        protected readonly Func<FahrzeugViewModel, bool> IstFeuerwehr = f => f.Sondereigenschaften.Any(s => s.Id == 12);
        protected readonly Func<FahrzeugViewModel, bool> IstHebamme = f => f.Sondereigenschaften.Any(s => s.Id == 7);
        protected readonly Func<FahrzeugViewModel, bool> IstLeichenwagen = f => f.Sondereigenschaften.Any(s => s.Id == 32);
        protected readonly Func<FahrzeugViewModel, bool> IstKehrmaschine = f => f.Sondereigenschaften.Any(s => s.Id == 26);
        protected readonly Func<FahrzeugViewModel, bool> IstKrankenschwester = f => f.Sondereigenschaften.Any(s => s.Id == 13);
        protected readonly Func<FahrzeugViewModel, bool> IstKrankentransport = f => f.Sondereigenschaften.Any(s => s.Id == 14);
        protected readonly Func<FahrzeugViewModel, bool> IstKrankenwagen = f => f.Sondereigenschaften.Any(s => s.Id == 33);
        protected readonly Func<FahrzeugViewModel, bool> IstKüstenwache = f => f.Sondereigenschaften.Any(s => s.Id == 15);
        protected readonly Func<FahrzeugViewModel, bool> IstMietwagen = f => f.Sondereigenschaften.Any(s => s.Id == 292);
        protected readonly Func<FahrzeugViewModel, bool> IstMilitär = f => f.Sondereigenschaften.Any(s => s.Id == 16);
        protected readonly Func<FahrzeugViewModel, bool> IstMobilerKran = f => f.Sondereigenschaften.Any(s => s.Id == 17);
        protected readonly Func<FahrzeugViewModel, bool> IstMotorisiertePferdekutsche = f => f.Sondereigenschaften.Any(s => s.Id == 34);
        protected readonly Func<FahrzeugViewModel, bool> IstMüllwagen = f => f.Sondereigenschaften.Any(s => s.Id == 28);
        protected readonly Func<FahrzeugViewModel, bool> IstOldtimer = f => f.Sondereigenschaften.Any(s => s.Id == 5);
        protected readonly Func<FahrzeugViewModel, bool> IstÖpnv = f => f.Sondereigenschaften.Any(s => s.Id == 27);
        protected readonly Func<FahrzeugViewModel, bool> IstPolizei = f => f.Sondereigenschaften.Any(s => s.Id == 18);
        protected readonly Func<FahrzeugViewModel, bool> IstSchneepflug = f => f.Sondereigenschaften.Any(s => s.Id == 25);
        protected readonly Func<FahrzeugViewModel, bool> IstShowcar = f => f.Sondereigenschaften.Any(s => s.Id == 19);
        protected readonly Func<FahrzeugViewModel, bool> IstSicherheitsunternehmen = f => f.Sondereigenschaften.Any(s => s.Id == 20);
        protected readonly Func<FahrzeugViewModel, bool> IstTaxi = f => f.Sondereigenschaften.Any(s => s.Id == 29);
        protected readonly Func<FahrzeugViewModel, bool> IstTierarzt = f => f.Sondereigenschaften.Any(s => s.Id == 21);
        protected readonly Func<FahrzeugViewModel, bool> IstUmzugswagen = f => f.Sondereigenschaften.Any(s => s.Id == 22);
        protected readonly Func<FahrzeugViewModel, bool> IstZirkuswagen = f => f.Sondereigenschaften.Any(s => s.Id == 23);
        protected readonly Func<FahrzeugViewModel, bool> IstZoll = f => f.Sondereigenschaften.Any(s => s.Id == 24);

        // Sonstiges
        protected readonly Func<FahrzeugViewModel, bool> HatDeutschesEKennzeichen = f => (f.Kennzeichen ?? string.Empty).ToUpper().EndsWith("E");
        /// <summary>
        /// Takes the last digit anywhere in the plate, so "AB 1234" uses 4 and is even. A plate
        /// without digits yields '\0', which is in neither set, so it is neither even nor odd.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, bool> GeradesKennzeichen = f => "02468".Contains((f.Kennzeichen ?? string.Empty).LastOrDefault(char.IsDigit));
        protected readonly Func<FahrzeugViewModel, bool> UngeradesKennzeichen = f => "13579".Contains((f.Kennzeichen ?? string.Empty).LastOrDefault(char.IsDigit));
        /// <summary>
        /// Strictly greater: a value equal to db does not match.
        /// </summary>
        protected readonly Func<FahrzeugViewModel, int, bool> StandgeräuschGrößerAlsDb = (f, db) => f.Standgeräusch > db;
    }
}
