using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Services;
using CommonServiceLocator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrimeVo.Tests
{
    // Until the app's start exists, the tests register what the data layer resolves themselves,
    // on a fresh storage folder for each test.
    public static class TestApp
    {
        public static BridaRel Start()
        {
            SystemDatabaseReset();
            var folder = Path.Combine(Path.GetTempPath(), "brimevo-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var locator = new BridaRel();
            locator.RegisterInstanceAs<IFileHelper>(new FolderFileHelper(folder));
            locator.RegisterInstanceAs<LanguageManager>(new KeyLanguageManager());
            locator.RegisterInstanceAs<SecureSettingsManager>(new MemorySettings());
            ServiceLocator.SetLocatorProvider(() => locator);
            return locator;
        }

        static void SystemDatabaseReset()
        {
            if (!ServiceLocator.IsLocationProviderSet)
                return;
            UserDatabase.DeleteDatabase();
            SystemDatabase.DeleteDatabase();
        }

        class FolderFileHelper : IFileHelper
        {
            readonly string folder;
            public FolderFileHelper(string folder) { this.folder = folder; }
            public string GetPathForFilename(string filename) => Path.Combine(folder, filename);
            public string GetStorageFolderPath() => folder;
            public Stream GetAssetsStream(string filename) => null;
            public Stream GetDatabaseStream(string databaseFilename) => null;
        }

        class KeyLanguageManager : LanguageManager
        {
            public override Language CurrentLanguage => FallbackLanguage;
            public override string GetTranslatedString(string key) => key;
        }

        class MemorySettings : SecureSettingsManager
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();
            public override string GetSetting(string name) => values.TryGetValue(name, out var v) ? v : null;
            public override bool SaveSetting(string name, string value) { values[name] = value; return true; }
            public override bool DeleteSetting(string name) => values.Remove(name);
        }
    }
}
