/*
 * Holds the reference data in one shared SQLite connection, created lazily under a lock. Its first
 * file comes from the bundled asset through InternalDatabase. DeleteDatabase disposes that
 * instance and removes its files, and the next access to Instance rebuilds the database from the
 * asset. The constructor creates every reference table, and a failure there is not caught, so it
 * reaches the caller of Instance.
 */
using System.IO;
using CommonServiceLocator;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class SystemDatabase : InternalDatabase
    {
        private static readonly object databaseLock = new object();
        private const string Filename = @"db_dradevel.db";
        private static SystemDatabase instance;


        /// <summary>
        /// Disposes the instance before deleting its files so no open connection still holds them.
        /// It deletes every file in the storage folder whose path contains the database file name,
        /// which also matches names with a suffix appended. Holding the lock stops Instance from
        /// handing out a connection during the deletion.
        /// </summary>
        public static void DeleteDatabase()
        {
            lock (databaseLock)
            {
                instance?.Dispose();
                instance = null;

                var fileHelper = ServiceLocator.Current.GetInstance<IFileHelper>();
                var folderPath = fileHelper.GetStorageFolderPath();
                var files = Directory.GetFiles(folderPath);
                foreach (var file in files)
                {
                    if (file.Contains(Filename))
                    {
                        File.Delete(file);
                    }
                }
            }
        }

        /// <summary>
        /// Checks only the file's presence and takes no lock, so the result can change straight
        /// after a concurrent DeleteDatabase or Instance call.
        /// </summary>
        public static bool FileExists()
        {
            var fileHelper = ServiceLocator.Current.GetInstance<IFileHelper>();
            var path = fileHelper.GetPathForFilename(Filename);

            return File.Exists(path);
        }

        public static SystemDatabase Instance
        {
            get
            {
                lock (databaseLock)
                {
                    if (instance == null)
                    {
                        instance = new SystemDatabase();
                    }

                    return instance;
                }
            }
        }

        private SystemDatabase() : base(Filename)
        {
            // sqlite-net's CreateTable creates each table if missing and adds columns missing from
            // an existing table, so this also runs safely against a file copied from the asset.
            CreateTable(typeof(ZonePlaketteMap));

            CreateTable(typeof(Zone));
            CreateTable(typeof(Land));
            CreateTable(typeof(LandTranslation));
            CreateTable(typeof(Plakette));
            CreateTable(typeof(PlaketteTranslation));
            CreateTable(typeof(Plakettengruppe));
            CreateTable(typeof(PlakettengruppeTranslation));
            CreateTable(typeof(Registrierung));
            CreateTable(typeof(RegistrierungTranslation));
            CreateTable(typeof(Shop));
            CreateTable(typeof(ShopTranslation));
            CreateTable(typeof(ZoneTranslation));
            CreateTable(typeof(Zonenstatus));
            CreateTable(typeof(ZonenstatusTranslation));
            CreateTable(typeof(Fahrzeugart));
            CreateTable(typeof(FahrzeugartTranslation));
            CreateTable(typeof(Kraftstoff));
            CreateTable(typeof(KraftstoffTranslation));
            CreateTable(typeof(FahrzeugartKraftstoffMap));
            CreateTable(typeof(Euronorm));
            CreateTable(typeof(EuronormTranslation));
            CreateTable(typeof(FahrzeugartEuronormMap));
            CreateTable(typeof(Fahrzeugkategorie));
            CreateTable(typeof(FahrzeugkategorieTranslation));
            CreateTable(typeof(Zonenvorwarnart));
            CreateTable(typeof(ZonenvorwarnartTranslation));
            CreateTable(typeof(Sondereigenschaft));
            CreateTable(typeof(SondereigenschaftTranslation));
            CreateTable(typeof(ZonenmeldungZeitlich));
            CreateTable(typeof(Zonenvorwarnung));
        }
    }
}
