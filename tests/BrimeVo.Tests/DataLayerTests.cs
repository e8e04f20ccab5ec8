/*
 * Checks that the vehicle repository keeps exactly one active vehicle, on data the constructor's
 * app start prepares before each test.
 */
using BrimeVo.Data;
using BrimeVo.Models;
using Xunit;

namespace BrimeVo.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests() => TestApp.StartWithDefaultVehicle();

        [Fact]
        public void ExactlyOneFahrzeugIsActive()
        {
            using var repo = new FahrzeugRepository();
            repo.DeleteMany(repo.GetAll());
            Assert.Null(repo.GetActiveFahrzeug());
            var erstes = new Fahrzeug { Name = "Erstes" };
            var zweites = new Fahrzeug { Name = "Zweites" };
            repo.SaveMany(new[] { erstes, zweites });

            // With none marked, the first saved vehicle becomes the active one.
            Assert.Equal(erstes.Id, repo.GetActiveFahrzeug().Id);

            repo.SetActiveFahrzeug(zweites);
            Assert.Equal(zweites.Id, repo.GetActiveFahrzeug().Id);
            Assert.Single(repo.GetAll(), f => f.IsActive);

            erstes.IsActive = true;
            repo.Save(erstes);
            // Only this call runs between saving a second active vehicle and the check. Reading
            // the active vehicle is therefore what leaves a single one.
            repo.GetActiveFahrzeug();
            Assert.Single(repo.GetAll(), f => f.IsActive);
        }

    }
}
