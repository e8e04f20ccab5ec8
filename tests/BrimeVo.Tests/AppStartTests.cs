using BrimeVo.Data.Translation;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class AppStartTests
    {
        [Fact]
        public void FirstStartListsTheDefaultFahrzeug()
        {
            var host = TestApp.StartWithDefaultVehicle();

            Assert.Contains("1: image=PKW | \"Mein Fahrzeug\" | \"Aktives Fahrzeug\"", host.Screen);
        }

        [Fact]
        public void NewFahrzeugOnTheUnpaidAppShowsTheLimit()
        {
            var host = TestApp.StartWithDefaultVehicle();

            host.Execute("tap floatingActionButton");

            Assert.Contains("-- alert \"Maximale Anzahl an Fahrzeugen erreicht\" --", host.Screen);
            Assert.Contains("== MainActivity", host.Screen);
        }

        [Fact]
        public void ChoosingEnglishRestartsTheAppInEnglish()
        {
            var host = TestApp.StartWithDefaultVehicle();

            host.Execute("menu menu_sprache");
            host.Execute("item listView 3");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap positive");

            Assert.Contains("0: \"My vehicles\"", host.Screen);
            Assert.Contains("marker \"Brussels LEZ\"", host.Screen);
            Assert.DoesNotContain("-- dialog", host.Screen);
        }

        [Fact]
        public void KeyWithoutStringComesBackAsTheKey()
        {
            TestApp.StartWithDefaultVehicle();

            Assert.Equal("statusapp.gibtesnicht", ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.gibtesnicht"));
        }
    }
}
