/*
 * Gives shared code Android file access: paths under the app's personal folder, database files
 * embedded in the assembly as manifest resources, and files bundled as APK assets. The resource
 * lookup is resolved through the service locator only on first use, so IAndroidResources must be
 * registered before the first database stream is requested.
 */
using System;
using System.IO;
using System.Reflection;
using Android.Content;
using CommonServiceLocator;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Helpers;

namespace BrimeVo.Droid.Helpers
{
	public class AndroidFileHelper : IFileHelper
    {
		#region Fields

        private readonly Context context;
        private readonly Lazy<IAndroidResources> resources;

        #endregion

        #region Constructors

        public AndroidFileHelper(Context context)
		{
            this.context = context;
            resources = new Lazy<IAndroidResources>(() => ServiceLocator.Current.GetInstance<IAndroidResources>());
        }

        #endregion

        #region Methods

        public string GetPathForFilename(string filename)
		{
			return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename);
		}

        public Stream GetDatabaseStream(string databaseFilename)
        {
            // The resource name is the namespace of the string resource type, a dot, and the file
            // name. For example, namespace N with "app.db" gives "N.app.db". The result is null
            // when no resource has that name.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.{1}", resources.Value.StringType.Namespace, databaseFilename));
        }

        public string GetStorageFolderPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public Stream GetAssetsStream(string filename)
		{
			// A missing asset yields null instead of an exception, so callers must check the
			// result.
			try
			{
				return context.Assets.Open(filename);
			}
			catch (Java.IO.FileNotFoundException)
			{
				return null;
			}
		}

        #endregion
    }
}
