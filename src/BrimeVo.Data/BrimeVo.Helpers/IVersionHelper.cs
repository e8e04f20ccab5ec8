/*
 * Contract exposing the app's edition, its revision and its version string.
 */
using System;

namespace BrimeVo.Helpers
{
    public interface IVersionHelper
    {
        AppEdition Edition { get; }

        Version AppRevision { get; }

        string AppVersion { get; }
    }
}
