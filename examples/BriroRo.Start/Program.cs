// Does the host's part: hands the app's launcher activity (MainActivity) to the Android stand-in host and runs it,
// reading one command per line from standard input and printing the screen after each.
//   dotnet run --project examples/BriroRo.Start [data folder] [language]
using System;
using System.IO;
using Android.App;
using BriroRo.Droid.Activities;

var dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "briroro");
var language = args.Length > 1 ? args[1] : "de";

var host = new AndroidHost(dataFolder, language);
host.Start(typeof(MainActivity));
host.Run(Console.In, Console.Out);
