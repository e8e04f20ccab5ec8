/*
 * Reports the edition as always Basic, and the version from the package's VersionName in the
 * manifest.
 */
using System;
using Android.Content;
using BrimeVo.Helpers;

namespace BriroRo.Droid.Services
{
    /// <summary>
    /// BriroRo ist die Verbraucher-App; die Version steht im Manifest.
    /// </summary>
    public class VersionHelper : IVersionHelper
    {
        private readonly Context context;

        public VersionHelper(Context context)
        {
            this.context = context;
        }

        public AppEdition Edition => AppEdition.Basic;

        /// <summary>
        /// Version.Parse throws if VersionName is not in its numeric format; for example, "1.4.2"
        /// parses but "1.4-beta" does not.
        /// </summary>
        public Version AppRevision => Version.Parse(AppVersion);

        /// <summary>
        /// PackageManager is queried anew on every read.
        /// </summary>
        public string AppVersion => context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
    }
}
