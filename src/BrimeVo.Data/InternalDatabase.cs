/*
 * Base class for the app's local SQLite databases. The constructor makes sure the database file
 * exists, copying a bundled asset into place on first use. It then configures SQLite for
 * serialized threading mode and opens one connection that lives until Dispose. Subclasses add
 * tables through CreateTable, and the query helpers pass SQL and arguments straight through to
 * that connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonServiceLocator;
using BrimeVo.Helpers;
using BrimeVo.Models;
using BrimeVo.Data.Translation;
using SQLite;
using SQLitePCL;

namespace BrimeVo.Data
{
    public abstract class InternalDatabase : IDisposable
    {
        protected string DatabaseFileName { get; set; }
        public SQLiteConnection Connection { get; protected set; }

        protected InternalDatabase(string databaseFileName)
        {
            DatabaseFileName = databaseFileName;
            var fileHelper = ServiceLocator.Current.GetInstance<IFileHelper>();
            var path = fileHelper.GetPathForFilename(DatabaseFileName);

            // The bundled asset is copied only when no file exists yet, so a file already on disk
            // is never overwritten. If no asset stream is returned, an empty file is created and
            // SQLite starts from an empty database.
            if (!File.Exists(path))
            {
                using (var stream = fileHelper.GetAssetsStream(DatabaseFileName))
                using (var fileStream = File.Create(path))
                {
                    stream?.CopyTo(fileStream);
                    fileStream.Close();
                }
            }

            // Batteries_V2.Init must run before any raw sqlite3 call. When the library is built
            // thread-safe, it is shut down, switched to serialized mode and restarted, because
            // sqlite3_config may only be called while SQLite is not initialized. Serialized mode
            // lets the one shared connection be used from several threads.
            Batteries_V2.Init();
            if (raw.sqlite3_threadsafe() != 0)
            {
                raw.sqlite3_shutdown();
                raw.sqlite3_config(raw.SQLITE_CONFIG_SERIALIZED);
                raw.sqlite3_initialize();
            }

            // With storeDateTimeAsTicks set, DateTime columns are stored as tick counts, so
            // existing files must have been written with the same setting.
            Connection = new SQLiteConnection(path, storeDateTimeAsTicks: true);
        }

        protected CreateTableResult CreateTable(Type ofType)
        {
            return Connection.CreateTable(ofType);
        }

        public int ExecuteQuery(string query, params object[] args)
        {
            return Connection.Execute(query, args);
        }

        public List<T> ExecuteQuery<T>(string query, params object[] args) where T : new()
        {
            return Connection.Query<T>(query, args);
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
