/*
 * Checks two Greek zones: the small ring (1587) lets in on a weekday only domestic plates whose
 * last digit has the parity of the day, with exemptions for low CO2, a recent first registration,
 * a foreign land and other hours; the large ring (1596) bans old heavy domestic vehicles. Grieche
 * fixes fuel, weight and land so each assertion varies one property. The missing CO2, plate and
 * weight are reported per ring.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class GriechenlandTests
    {
        const int Griechenland = 85;
        static readonly DateTime Mittwoch = new DateTime(2022, 10, 12, 10, 0, 0); // an even day
        readonly ZoneViewModel kleinerRing, großerRing;

        public GriechenlandTests()
        {
            TestApp.StartWithDefaultVehicle();
            kleinerRing = Zone(1587, 85);
            großerRing = Zone(1596, 85);
        }

        /// <summary>
        /// Domestic vehicle of 1500 kg with fuel 513; CO2 is always set so its exemption can be
        /// switched by value.
        /// </summary>
        static FahrzeugViewModel Grieche(string kennzeichen, int co2 = 150, int land = Griechenland, int jahr = 2015) =>
            Fz(kraftstoff: 513, land: land, kg: 1500, jahr: jahr, kennzeichen: kennzeichen, co2: co2);

        [Fact]
        public async Task KleinerRingLässtWerktagsNurDieGeradenOderUngeradenKennzeichenDesTagesEin()
        {
            // 12 October 2022 is even and 1232 ends in an even digit, so it is let in; 1233 is
            // not.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1232").In(kleinerRing, Mittwoch));
            Assert.Equal(Verboten, await Grieche("ZKN-1233").In(kleinerRing, Mittwoch));
            // On the 13th the parity flips: odd plates in, even plates out.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233").In(kleinerRing, Mittwoch.AddDays(1)));
            Assert.Equal(Verboten, await Grieche("ZKN-1232").In(kleinerRing, Mittwoch.AddDays(1)));
            // CO2 110 instead of 150 lifts the ban for the odd plate.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233", co2: 110).In(kleinerRing, Mittwoch));
            // CO2 140 together with first registration 2021 also exempts the odd plate.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233", co2: 140, jahr: 2021).In(kleinerRing, Mittwoch));
            // Land 54 is not Greek, so the parity rule does not apply.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233", land: 54).In(kleinerRing, Mittwoch));
            // 20:00 is outside the hours of the rule.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233").In(kleinerRing, Mittwoch.AddHours(10)));
            // Friday 14 October at 16:00 lets in the odd plate on an even day.
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233").In(kleinerRing, new DateTime(2022, 10, 14, 16, 0, 0)));
            Assert.Equal(Erlaubt, await Grieche("ZKN-1232E").In(kleinerRing, Mittwoch)); // the last digit counts, not a letter after it
            Assert.Equal(Erlaubt, await Grieche("ZKN-1233", jahr: 1990).In(großerRing, Mittwoch)); // the big ring bans old heavy domestic vehicles only
            // 3000 kg from 1990 is banned, while the 1500 kg car of the same year above passes.
            Assert.Equal(Verboten, await Fz(kraftstoff: 513, land: Griechenland, kg: 3000, jahr: 1990).In(großerRing, Mittwoch));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            // Both CO2 and plate are reported together when neither is given.
            Assert.Equal(Fahrzeugeigenschaft.CO2 | Fahrzeugeigenschaft.Kennzeichen, await Fz(land: Griechenland, kennzeichen: null).Fehlend(kleinerRing, Mittwoch));
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(land: Griechenland, kg: null).Fehlend(großerRing, Mittwoch));
        }

        [Fact]
        public async Task KleinerRingGiltAb10Oktober2022()
        {
            // 10 October 2022 is even, so the odd plate is banned from that date on.
            Assert.Equal((Erlaubt, Verboten), await Grieche("ZKN-1233").Ab(kleinerRing, new DateTime(2022, 10, 10, 10, 0, 0)));
        }
    }
}
