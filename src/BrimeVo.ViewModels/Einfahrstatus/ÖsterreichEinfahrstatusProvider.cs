/*
 * Decides entry to Austrian zones. Vehicles that are not N-class pass at once with a plain result
 * and no shop. N-class vehicles that are emergency, winter-service, refuse or classic vehicles
 * pass under special rights. All other N-class vehicles need a sticker from the Euro 3 set from
 * the cut-over date in CheckLkw onwards, or from the Euro 2 set before it. N-class results get a
 * fresh shop view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Helpers;
using CommonServiceLocator;

namespace BrimeVo.ViewModels.Einfahrstatus
{
    /// <summary>
    /// Österreichische Umweltzonen (IG-L): sie gelten für Lkw (N1, N2, N3). Diese brauchen die Abgasklassen-Kennzeichnung
    /// (Umweltpickerl) der Klasse Euro 2 oder besser, seit 1.1.2016 der Klasse Euro 3 oder besser.
    /// Einsatzfahrzeuge, Winterdienst, Müllabfuhr und Oldtimer sind ausgenommen.
    /// </summary>
    public class ÖsterreichEinfahrstatusProvider : EinfahrstatusProvider
    {
        public override EinfahrstatusResult DetermineEinfahrstatus(ZoneViewModel zone, FahrzeugViewModel fahrzeug, DateTime date)
        {
            new FahrzeugRequirementValidator(fahrzeug).AssureOrFail(Fahrzeugeigenschaft.Fahrzeugart);

            if (!IstN(fahrzeug))
                return new EinfahrstatusResult(Einfahrstatus.Erlaubt);

            var e = CheckLkw(fahrzeug, date);
            e.Shop = new ShopViewModel();
            return e;
        }

        private EinfahrstatusResult CheckLkw(FahrzeugViewModel f, DateTime date)
        {
            // Any recognised sticker other than PlaketteKeine counts as held, including the lowest
            // class, which still fails the allowed-set check below.
            bool hatPlakette = PlaketteDesFahrzeugs(f) != PlaketteRepository.Österreich.PlaketteKeine;

            if (IstPolizei(f) || IstFeuerwehr(f) || IstKrankenwagen(f) || IstMilitär(f) || IstSchneepflug(f) || IstMüllwagen(f) || IstOldtimer(f))
                return EinfahrstatusResult.ErlaubnisSonderrechtPlakette(hatPlakette);

            // The cut-over is compared with the passed date, not today, so checks for other days
            // pick the set that matches that day.
            var erlaubtePlaketten = date >= new DateTime(2016, 1, 1) ? Euro3OderBesser : Euro2OderBesser;
            if (!erlaubtePlaketten.Contains(PlaketteDesFahrzeugs(f)))
                return EinfahrstatusResult.VerbotPlakette(hatPlakette, true);

            return EinfahrstatusResult.ErlaubnisPlakette(hatPlakette, true);
        }

        /// <summary>
        /// Static initialisers run in textual order, so this array must stay above Euro2OderBesser,
        /// which reads it; if the two were swapped, Append would receive null and throw.
        /// </summary>
        private static readonly int[] Euro3OderBesser =
        {
            PlaketteRepository.Österreich.Plakette3Gelb,
            PlaketteRepository.Österreich.Plakette4Grün,
            PlaketteRepository.Österreich.Plakette5Blau,
            PlaketteRepository.Österreich.Plakette6Violett
        };

        private static readonly int[] Euro2OderBesser = Euro3OderBesser.Append(PlaketteRepository.Österreich.Plakette2Rot).ToArray();

        /// <summary>
        /// Only the Austrian sticker ids are considered. SingleOrDefault throws
        /// InvalidOperationException when the vehicle holds two of them; that case is logged with
        /// the vehicle and its sticker ids and treated as PlaketteKeine. Finding none also gives
        /// PlaketteKeine.
        /// </summary>
        private int PlaketteDesFahrzeugs(FahrzeugViewModel f)
        {
            try
            {
                int[] plakettenIds = Euro2OderBesser.Append(PlaketteRepository.Österreich.Plakette1Schwarz).Append(PlaketteRepository.Österreich.PlaketteKeine).ToArray();
                int? plakette = f.Plaketten.Where(p => plakettenIds.Contains(p.Id)).Select(p => (int?)p.Id).SingleOrDefault();
                return plakette ?? PlaketteRepository.Österreich.PlaketteKeine;
            }
            catch (InvalidOperationException e)
            {
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e, new Dictionary<string, string>
                {
                    {"Fahrzeug", f.ToString()},
                    {"Plaketten", String.Join(",", f.Plaketten.Select(p => p.Id))}
                });
                return PlaketteRepository.Österreich.PlaketteKeine;
            }
        }
    }
}
