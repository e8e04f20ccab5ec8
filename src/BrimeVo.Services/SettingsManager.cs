using CommonServiceLocator;

namespace BrimeVo.Services
{
    /**
     * The app's own settings, kept through the registered SecureSettingsManager.
     */
    public static class SettingsManager
    {
        private const string LanguageIdKey = "LanguageId";
        private const string UpgradeFromVersionKey = "UpgradeFromVersion";
        /// <summary>
        /// Each product has its own key, e.g. product "x" is kept under "InAppPurchase_x".
        /// </summary>
        private const string InAppPurchaseKeyPrefix = "InAppPurchase_";

        private static SecureSettingsManager Settings => ServiceLocator.Current.GetInstance<SecureSettingsManager>();

        /**
         * The language the user chose; 0 = the system's language.
         */
        public static int LanguageId
        {
            // A missing or non-numeric value reads as 0, the system's language.
            get => int.TryParse(Settings.GetSetting(LanguageIdKey), out var id) ? id : 0;
            set => Settings.SaveSetting(LanguageIdKey, value.ToString());
        }

        /**
         * The app version whose data is stored; null before the first start.
         */
        public static string UpgradeFromVersion
        {
            get => Settings.GetSetting(UpgradeFromVersionKey);
            set => Settings.SaveSetting(UpgradeFromVersionKey, value);
        }

        public static bool GetInAppPurchaseStatus(string productId)
        {
            // Stored through bool.ToString; anything but "True", including a missing entry, counts
            // as not purchased.
            return Settings.GetSetting(InAppPurchaseKeyPrefix + productId) == bool.TrueString;
        }

        public static void SetInAppPurchaseStatus(string productId, bool purchased)
        {
            Settings.SaveSetting(InAppPurchaseKeyPrefix + productId, purchased.ToString());
        }
    }
}
