/*
 * Writes errors and messages to the Android log under the tag "BriroRo".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using BrimeVo.Helpers;

namespace BriroRo.Droid.Services
{
    /// <summary>
    /// Schreibt Fehler und Protokollzeilen ins Log.
    /// </summary>
    public class CrashLog : ICrashLog
    {
        private const string Tag = "BriroRo";

        public void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            // For example, properties {a: 1, b: 2} append " a=1, b=2"; with null properties,
            // nothing is appended.
            var details = properties == null ? string.Empty : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
            // The exception's ToString includes its type, message and stack trace.
            Log.Error(Tag, exception + details);
        }

        public void WriteToMemoryLog(string message)
        {
            Log.Info(Tag, message);
        }
    }
}
