/*
 * Checks the entry status of vehicles in the Belgian zones 425, 426 and 427 (Antwerp, Brussels,
 * Ghent) on fixed days, and which missing vehicle data are named. Vehicles are built with Fz from
 * country, euro norm, fuel, CO2, type and year, then checked against a zone and a day. The
 * constructor starts the app before the zone view models are made.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class BelgienTests
    {
        /// <summary>
        /// Registration ids (1, 2), country ids (20 Belgium, 157 Netherlands) and a vehicle role
        /// id, as the test data numbers them.
        /// </summary>
        const int AntwerpenGent = 1, Brüssel = 2, Belgien = 20, Niederlande = 157, Oldtimer = 5;
        static readonly DateTime Tag = new DateTime(2021, 6, 1, 10, 0, 0);
        readonly ZoneViewModel antwerpen, brüssel, gent;

        public BelgienTests()
        {
            TestApp.StartWithDefaultVehicle();
            antwerpen = new ZoneViewModel(425);
            brüssel = new ZoneViewModel(426);
            gent = new ZoneViewModel(427);
        }

        [Fact]
        public async Task AuslandsfahrzeugeBrauchenDieRegistrierungIhrerZone()
        {
            // The default vehicle lacks a registration here. One for Antwerp/Ghent lets it in,
            // while one for Brussels only counts in Brussels. A Dutch vehicle needs one in Ghent
            // too, and type 2 enters Antwerp without any.
            await Fz().Ohne("Registrierung", antwerpen, Tag);
            var status = await Fz().Registriert(AntwerpenGent).Prüfe(antwerpen, Tag);
            Assert.Equal(Erlaubt, status.Status);
            Assert.Contains("ist registriert", status.Erklärung.Text);
            await Fz().Registriert(Brüssel).Ohne("Registrierung", antwerpen, Tag);
            Assert.Equal(Erlaubt, await Fz().Registriert(Brüssel).In(brüssel, Tag));
            await Fz(land: Niederlande).Ohne("Registrierung", gent, Tag);
            Assert.Equal(Erlaubt, await Fz(art: 2).In(antwerpen, Tag));
        }

        [Fact]
        public async Task BelgischeUndNiederländischeFahrzeugeZähltDieEuronorm()
        {
            // On 1 June 2021, Antwerp wants euro 6 from Belgian vehicles and Brussels wants euro
            // 5. A second fuel 477 lets a euro 5 car into Antwerp with CO2 40, but not with 60.
            Assert.Equal(Verboten, await Fz(land: Belgien, euro: 5).In(antwerpen, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Belgien, euro: 6).In(antwerpen, Tag));
            Assert.Equal(Verboten, await Fz(land: Belgien, kraftstoff: 513, euro: 2).In(antwerpen, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Niederlande, euro: 6).In(antwerpen, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Belgien, euro: 5, co2: 40).Mit(f => f.Kraftstoff2Id = 477).In(antwerpen, Tag));
            Assert.Equal(Verboten, await Fz(land: Belgien, euro: 5, co2: 60).Mit(f => f.Kraftstoff2Id = 477).In(antwerpen, Tag));
            Assert.Equal(Verboten, await Fz(land: Belgien, euro: 4).In(brüssel, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Belgien, euro: 5).In(brüssel, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            // Each missing input is named alone: country 0, euro norm 0, CO2 when second fuel 477
            // is given without it, and the first registration year for the role 5 vehicle.
            Assert.Equal(Fahrzeugeigenschaft.Zulassungsland, await Fz(land: 0).Fehlend(antwerpen, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Euronorm, await Fz(land: Belgien, euro: 0).Fehlend(antwerpen, Tag));
            Assert.Equal(Fahrzeugeigenschaft.CO2, await Fz(land: Belgien).Mit(f => f.Kraftstoff2Id = 477).Fehlend(brüssel, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Erstzulassung, await Fz(land: Belgien, jahr: 0).Rolle(Oldtimer).Fehlend(brüssel, Tag));
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            // Ab yields a pair of statuses around the given day, and the two differ in every case.
            // Only the Dutch vehicle in Brussels goes from refused to allowed.
            Assert.Equal((Erlaubt, Verboten), await Fz(land: Belgien, euro: 5).Ab(antwerpen, new DateTime(2020, 1, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(land: Belgien, euro: 6).Ab(antwerpen, new DateTime(2025, 1, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz().Ab(gent, new DateTime(2020, 1, 1)));
            Assert.Equal((Verboten, Erlaubt), await Fz(land: Niederlande).Ab(brüssel, new DateTime(2019, 6, 21)));
        }
    }
}
