/*
 * Holds the user's own data, such as vehicles, their mappings and zone bookmarks, in one shared
 * SQLite connection created lazily under a lock. If creation fails, Instance logs the error,
 * deletes the database files and builds a fresh database. A failure of that second attempt reaches
 * the caller, and data in the deleted file is lost.
 */
using System;
using System.IO;
using CommonServiceLocator;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.Data
{
    public class UserDatabase : InternalDatabase
    {
        private static readonly object databaseLock = new object();
        private const string Filename = @"db_dradevel_user.db";
        private static UserDatabase instance;

        /// <summary>
        /// Disposes and clears the instance first so its connection releases the file. It then
        /// deletes every file in the storage folder whose path contains the file name, including
        /// names with a suffix appended.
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

        public static UserDatabase Instance
        {
            get
            {
                lock (databaseLock)
                {
                    try
                    {
                        if (instance == null)
                        {
                            instance = new UserDatabase();
                        }

                        return instance;
                    }
                    catch (Exception e)
                    {
                        // Recovery order: log the error, then delete the files, then build a new
                        // instance. DeleteDatabase takes the same lock again, which works because
                        // C# lock is re-entrant on the same thread. By the time of the catch, the
                        // failed constructor has already disposed its own connection.
                        ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e);
                        DeleteDatabase();
                        instance = new UserDatabase();

                        return instance;
                    }
                }
            }
        }

        private UserDatabase() : base(Filename)
        {
            // Any table-creation failure disposes the connection and rethrows, which sends control
            // to the recovery path in Instance.
            try
            {
                CreateTable(typeof(Fahrzeug));
                CreateTable(typeof(FahrzeugPlaketteMap));
                CreateTable(typeof(ZoneLesezeichen));
                CreateTable(typeof(FahrzeugSondereigenschaftMap));
                CreateTable(typeof(FahrzeugRegistrierungMap));
                CreateTable(typeof(FahrzeugAusnahmeMap));
            }
            catch (Exception)
            {
                Dispose(); // die Datei wird danach gelöscht, die Verbindung darf sie nicht mehr halten
                throw;
            }
        }
    }
}
