/*
 * Checks French zones: Marseille (3657) and zones 29 and 7 ask for a sufficient Crit'Air sticker;
 * Paris (3) bans the default vehicle with sticker 16 at 10:00 on a Monday but not at 20:00, on a
 * Saturday or on a holiday, while art 16 at 12000 kg is banned on the Saturday too. Roles 33 and 5
 * are let through. Zone 3700 is not on record, and zones 2597 and 2642 report their own missing
 * properties.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class FrankreichTests
    {
        /// <summary>
        /// Crit ids are sticker ids for Plakette; Krankenwagen and Oldtimer are Sondereigenschaft
        /// ids for Rolle.
        /// </summary>
        const int Crit2 = 14, Crit3 = 15, Crit4 = 16, Krankenwagen = 33, Oldtimer = 5;
        static readonly DateTime Tag = new DateTime(2025, 3, 3, 10, 0, 0); // a Monday
        readonly ZoneViewModel marseille, paris;

        public FrankreichTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            // Built directly instead of through Zone(), so these ids rely on rows the seed already
            // holds.
            marseille = new ZoneViewModel(3657);
            paris = new ZoneViewModel(3);
        }

        [Fact]
        public async Task CritAirZonenVerlangenIhreVignetteEinsatzfahrzeugeUndZpaSindFrei()
        {
            // Land 72 is passed here; the other vehicles keep the default land 54.
            Assert.Equal(Erlaubt, await Fz(land: 72).Plakette(Crit2).In(marseille, Tag));
            // Trotz: banned although a sticker is set, with no shop; Ohne below expects the shop
            // because no sticker is set at all.
            await Fz().Plakette(Crit3).Trotz("Plakette", marseille, Tag);
            await Fz().Ohne("Plakette", marseille, Tag);
            Assert.Equal(Erlaubt, await Fz().Rolle(Krankenwagen).In(marseille, Tag));

            var zpa = await Fz().Prüfe(new ZoneViewModel(3700), Tag);
            Assert.Equal(Erlaubt, zpa.Status);
            Assert.Contains("nicht hinterlegt", zpa.Erklärung.Text);
        }

        [Fact]
        public async Task ParisGiltWerktagsVon8Bis20UndAmWochenendeUndFeiertagNichtFürPkw()
        {
            var pkw = Fz().Plakette(Crit4);
            await pkw.Trotz("Plakette", paris, Tag);
            // Tag.AddHours(10) is 20:00 on the same Monday, outside the banned hours.
            Assert.Equal(Erlaubt, await pkw.In(paris, Tag.AddHours(10)));
            // 1 March 2025 is a Saturday.
            Assert.Equal(Erlaubt, await pkw.In(paris, new DateTime(2025, 3, 1, 10, 0, 0)));
            Assert.Equal(Erlaubt, await pkw.In(paris, new DateTime(2025, 6, 9, 10, 0, 0))); // Pfingstmontag
            // The weekend exemption does not reach art 16 at 12000 kg with the same sticker.
            Assert.Equal(Verboten, await Fz(art: 16, kg: 12000).Plakette(Crit4).In(paris, new DateTime(2025, 3, 1, 10, 0, 0)));
            Assert.Equal(Erlaubt, await Fz(jahr: 1990).Rolle(Oldtimer).In(paris, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart, await Fz(art: 0).Fehlend(marseille, Tag));
            // On the Saturday the weight is reported missing, matching the weight-dependent result
            // above.
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(kg: null).Plakette(Crit4).Fehlend(paris, new DateTime(2025, 3, 1, 10, 0, 0)));
            Assert.Equal(Fahrzeugeigenschaft.Euronorm, await Fz(euro: 0).Fehlend(Zone(2597, 72), Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0).Fehlend(Zone(2642, 72), Tag));
        }

        [Fact]
        public async Task VerboteBeginnenAmStichtag()
        {
            Assert.Equal((Erlaubt, Verboten), await Fz().Plakette(Crit3).Ab(marseille, new DateTime(2024, 9, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz().Plakette(Crit2).Ab(new ZoneViewModel(29), new DateTime(2025, 1, 1)));
            // Ab keeps the time of day, so both days are checked at 10:00, inside the weekday
            // hours.
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 16, kg: 12000).Plakette(Crit3).Ab(paris, new DateTime(2024, 9, 1, 10, 0, 0)));
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 13).Plakette(Crit4).Ab(Zone(7, 72), new DateTime(2025, 1, 1)));
        }
    }
}
