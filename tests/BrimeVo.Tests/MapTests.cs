using System.Linq;
using BrimeVo.Data;
using BrimeVo.ViewModels;
using Xunit;

namespace BrimeVo.Tests
{
    public class MapTests
    {
        static string Karte(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => !l.StartsWith("[map]")).TakeWhile(l => !l.StartsWith("[searchView]")));

        [Fact]
        public void MapColoursTheZonesByTheActiveFahrzeugAndChangesWithIt()
        {
            var host = TestApp.StartWithDefaultVehicle();
            Assert.Contains("marker \"Berlin\" 52.50820,13.37940 #FFD62828", host.Screen);
            Assert.Contains("marker \"Marseille ZFE\" 43.29750,5.38250 #FFD62828", host.Screen);

            using (var repository = new FahrzeugRepository())
            {
                var fahrzeug = new FahrzeugViewModel(repository.GetActiveFahrzeug());
                fahrzeug.SetPlakette(PlaketteRepository.Deutschland.Plakette4Grün);
                fahrzeug.CommitChanges();
            }
            host.Execute("item fahrzeugeListView 1");
            host.Execute("back");

            Assert.Contains("marker \"Berlin\" 52.50820,13.37940 #FF2E9E45", host.Screen);
            Assert.Contains("marker \"Marseille ZFE\" 43.29750,5.38250 #FFD62828", host.Screen);
        }

        [Fact]
        public void TapInsideAZoneOutlineListsItAndOpensItsDetail()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("map 52.5082 13.3794");
            host.Execute("item overlayListView 0");
            host.Execute("menu menu_auf_karte");
            Assert.Contains("polygon fill=#33D62828 stroke=#FFD62828", Karte(host.Screen));

            host.Execute("map 52.5100 13.4000");
            Assert.Contains("0: image=DeutschlandDetailBerlin | \"Berlin\" | bg=#FFD62828", host.Screen);
            host.Execute("item overlayListView 0");

            Assert.Contains("== ZoneDetailActivity \"Berlin\"", host.Screen);
        }

        [Fact]
        public void TapOutsideEveryZoneListsNothing()
        {
            var host = TestApp.StartWithDefaultVehicle();

            host.Execute("map 56.0 3.0");

            Assert.DoesNotContain("[overlayListView]", host.Screen);
        }

        [Fact]
        public void SearchBoxOnTheUnpaidAppDoesNotSearch()
        {
            var host = TestApp.StartWithDefaultVehicle();
            var karte = Karte(host.Screen);

            host.Execute("type searchView Marseille");
            host.Execute("submit searchView");

            Assert.Equal(karte, Karte(host.Screen));
        }
    }
}
