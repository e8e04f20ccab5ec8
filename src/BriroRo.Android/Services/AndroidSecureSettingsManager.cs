/*
 * Keeps settings as strings in the app's private SharedPreferences file named "BriroRo.Settings".
 */
using Android.Content;
using BrimeVo.Services;

namespace BriroRo.Droid.Services
{
    /// <summary>
    /// Die Einstellungen der App in den privaten Preferences.
    /// </summary>
    public class AndroidSecureSettingsManager : SecureSettingsManager
    {
        private readonly ISharedPreferences preferences;

        public AndroidSecureSettingsManager(Context context)
        {
            preferences = context.GetSharedPreferences("BriroRo.Settings", FileCreationMode.Private);
        }

        /// <summary>
        /// A name that was never saved, or was deleted, returns null.
        /// </summary>
        public override string GetSetting(string name) => preferences.GetString(name, null);

        /// <summary>
        /// Commit writes synchronously and returns whether the write succeeded, which becomes the
        /// result.
        /// </summary>
        public override bool SaveSetting(string name, string value) => preferences.Edit().PutString(name, value).Commit();

        public override bool DeleteSetting(string name) => preferences.Edit().Remove(name).Commit();
    }
}
