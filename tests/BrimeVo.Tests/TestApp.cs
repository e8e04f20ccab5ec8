using System;
using System.IO;
using System.Linq;
using Android.App;
using BrimeVo.Data;
using BriroRo.Droid.Activities;
using CommonServiceLocator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrimeVo.Tests
{
    // Starts the app as the program does: MainActivity on the stand-in host, with a fresh storage folder.
    public static class TestApp
    {
        // Tests never reach a real host: unless a test answers itself, the app's requests go to a closed port.
        public const string ClosedServer = "http://127.0.0.1:9";

        // A folder of an earlier start is the app's data after an update: the app starts on it as a device starts it.
        public static AndroidHost Start(string language = "de", string folder = null)
        {
            // Only a fresh start closes the previous app's databases; a given folder continues on
            // the data already on it.
            if (folder == null)
            {
                EndPreviousApp();
                // "N" gives the GUID as 32 hex digits without hyphens.
                folder = Path.Combine(Path.GetTempPath(), "brimevo-tests", Guid.NewGuid().ToString("N"));
            }
            // A server address set earlier is kept; the variable persists for the rest of the
            // process.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("BRIMEVO_SERVER")))
                Environment.SetEnvironmentVariable("BRIMEVO_SERVER", ClosedServer);
            var host = new AndroidHost(folder, language);
            host.Start(typeof(MainActivity));
            return host;
        }

        // First start: the onboarding is left with back, so the main screen creates the default vehicle.
        public static AndroidHost StartWithDefaultVehicle(string language = "de")
        {
            var host = Start(language);
            host.Execute("back");
            return host;
        }

        // The number of the first row of the list that shows the text (in the topmost dialog, where two show that list).
        public static int Row(this AndroidHost host, string list, string text)
        {
            var lines = host.Screen.Split('\n');
            // The last header wins, which is the topmost dialog when two show the list.
            var start = Array.FindLastIndex(lines, l => l.StartsWith("[" + list + "]"));
            // Rows are indented by two spaces and start with "number:"; First throws if no row of
            // the list holds the text.
            var row = lines.Skip(start + 1).TakeWhile(l => l.StartsWith("  ")).First(l => l.Contains(text));
            return int.Parse(row.Trim().Split(':')[0]);
        }

        // Android gives every app a process of its own; the tests share one, so the previous app's databases are closed here.
        static void EndPreviousApp()
        {
            // Before the first start no locator is set, so there is nothing to close.
            if (!ServiceLocator.IsLocationProviderSet)
                return;
            UserDatabase.DeleteDatabase();
            SystemDatabase.DeleteDatabase();
        }
    }
}
