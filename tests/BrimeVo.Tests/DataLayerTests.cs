using System;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Models;
using BrimeVo.Services;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests() => TestApp.StartWithDefaultVehicle();

        [Fact]
        public void FahrzeugWithItsMapsIsSavedAndReadBack()
        {
            var fahrzeug = new Fahrzeug { Name = "Golf", Kennzeichen = "B-AB 123", FahrzeugartId = FahrzeugartRepository.M1_PKW, Erstzulassung = new DateTime(2015, 3, 1) };
            using (var repo = new FahrzeugRepository())
                repo.Save(fahrzeug);
            var gültigBis = new DateTime(2027, 6, 30);
            using (var repo = new FahrzeugPlaketteMapRepository())
                repo.Save(new FahrzeugPlaketteMap(fahrzeug.Id, PlaketteRepository.Deutschland.Plakette4Grün));
            using (var repo = new FahrzeugRegistrierungMapRepository())
                repo.Save(new FahrzeugRegistrierungMap(fahrzeug.Id, RegistrierungRepository.BelgienBrüssel, gültigBis));
            using (var repo = new FahrzeugSondereigenschaftMapRepository())
                repo.Save(new FahrzeugSondereigenschaftMap(fahrzeug.Id, SondereigenschaftRepository.Oldtimer));
            using (var repo = new FahrzeugAusnahmeMapRepository())
                repo.Save(new FahrzeugAusnahmeMap(fahrzeug.Id, 98));

            Fahrzeug gelesen;
            using (var repo = new FahrzeugRepository())
                gelesen = repo.GetById(fahrzeug.Id);
            Assert.Equal("B-AB 123", gelesen.Kennzeichen);
            Assert.Equal(new DateTime(2015, 3, 1), gelesen.Erstzulassung);
            using (var repo = new FahrzeugPlaketteMapRepository())
                Assert.Equal(PlaketteRepository.Deutschland.Plakette4Grün, repo.GetByFahrzeug(gelesen).Single().PlaketteId);
            using (var repo = new FahrzeugRegistrierungMapRepository())
                Assert.Equal(gültigBis, repo.GetByFahrzeug(gelesen).Single().GültigBis);
            using (var repo = new FahrzeugSondereigenschaftMapRepository())
                Assert.Equal(SondereigenschaftRepository.Oldtimer, repo.GetByFahrzeug(gelesen).Single().SondereigenschaftId);
            using (var repo = new FahrzeugAusnahmeMapRepository())
                Assert.NotNull(repo.GetByFahrzeugAndZone(gelesen.Id, 98));
        }

        [Fact]
        public void ExactlyOneFahrzeugIsActive()
        {
            using var repo = new FahrzeugRepository();
            repo.DeleteMany(repo.GetAll());
            Assert.Null(repo.GetActiveFahrzeug());
            var erstes = new Fahrzeug { Name = "Erstes" };
            var zweites = new Fahrzeug { Name = "Zweites" };
            repo.SaveMany(new[] { erstes, zweites });

            Assert.Equal(erstes.Id, repo.GetActiveFahrzeug().Id);

            repo.SetActiveFahrzeug(zweites);
            Assert.Equal(zweites.Id, repo.GetActiveFahrzeug().Id);
            Assert.Single(repo.GetAll(), f => f.IsActive);

            erstes.IsActive = true;
            repo.Save(erstes);
            repo.GetActiveFahrzeug();
            Assert.Single(repo.GetAll(), f => f.IsActive);
        }

        [Fact]
        public void StoredSubscriptionMakesItsGroupSubscribedUntilItExpires()
        {
            var manager = ServiceLocator.Current.GetInstance<SubscriptionManager>();
            var status = new SubscriptionStatus { CurrentSubscriptionTier = "camper_subscription_monthly", ExpiresDate = DateTime.Now.AddSeconds(1), LastPurchaseDate = DateTime.Now };

            manager.UpdateSubscriptionStatus("camper_subscription", status);

            Assert.True(manager.IsSubscribed("camper_subscription"));
            Assert.False(manager.IsSubscribed("bus_subscription"));

            System.Threading.Thread.Sleep(1100);
            Assert.False(manager.IsSubscribed("camper_subscription"));
        }
    }
}
