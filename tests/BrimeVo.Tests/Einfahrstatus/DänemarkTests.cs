/*
 * Checks the entry status vehicles get in a Danish zone (1250, land 56) on fixed dates: which
 * vehicles need a registration, which case the rule leaves unrecorded, which properties are
 * reported missing, and how the status flips on dated rule changes. Each test builds a vehicle
 * with Fz and the chained helpers, then asks EinfahrstatusViewModel through In, Prüfe, Fehlend,
 * Ohne or Ab.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class DänemarkTests
    {
        /// <summary>
        /// Registration id passed to Registriert: with it, the vehicle with euro 5 and first
        /// registration 2010 is allowed; without it, the same vehicle is refused.
        /// </summary>
        const int Registrierung = 155;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel kopenhagen;

        public DänemarkTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            kopenhagen = Zone(1250, 56); // every Danish zone has the same rule
        }

        [Fact]
        public async Task AlteDieselBrauchenDieRegistrierung()
        {
            // Ohne asserts a ban whose text names the missing registration and, since shop
            // defaults to true, offers the shop.
            await Fz(euro: 5, jahr: 2010).Ohne("Registrierung", kopenhagen, Tag);
            Assert.Equal(Erlaubt, await Fz(euro: 5, jahr: 2010).Registriert(Registrierung).In(kopenhagen, Tag));
            // With euro 6 and first registration 2012, no registration is needed.
            Assert.Equal(Erlaubt, await Fz(euro: 6, jahr: 2012).In(kopenhagen, Tag));
            // Fuel 513 with euro 2 comes out allowed, but the explanation says the case is not on
            // record ("nicht hinterlegt"), so only the text tells it apart from a real permission.
            var benziner = await Fz(kraftstoff: 513, euro: 2, jahr: 1995).Prüfe(kopenhagen, Tag);
            Assert.Equal(Erlaubt, benziner.Status);
            Assert.Contains("nicht hinterlegt", benziner.Erklärung.Text);
            Assert.Equal(Erlaubt, await Fz(art: 16, euro: 7, jahr: 2016, kg: 12000).In(kopenhagen, Tag));
            // Same art and weight as the check above; only euro 6 and 2014 instead of euro 7 and
            // 2016 turns the status to Verboten.
            Assert.Equal(Verboten, await Fz(art: 16, euro: 6, jahr: 2014, kg: 12000).In(kopenhagen, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Erstzulassung, await Fz(jahr: 0).Fehlend(kopenhagen, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm, await Fz(kraftstoff: 0, euro: 0).Fehlend(kopenhagen, Tag));
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            // Ab checks the day before the date and the date itself at midnight, so each pair
            // marks a rule starting on that day.
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 5, jahr: 2010).Ab(kopenhagen, new DateTime(2023, 10, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 13, euro: 7, jahr: 2015).Ab(kopenhagen, new DateTime(2023, 7, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 16, euro: 6, jahr: 2014, kg: 12000).Ab(kopenhagen, new DateTime(2022, 1, 1)));
        }
    }
}
