/*
 * Contract for reporting exceptions with optional string properties and for writing messages to an
 * in-memory log.
 */
using System;
using System.Collections.Generic;

namespace BrimeVo.Helpers
{
    public interface ICrashLog
    {
        void TrackError(Exception exception, IDictionary<string, string> properties = null);

        void WriteToMemoryLog(string message);
    }
}
