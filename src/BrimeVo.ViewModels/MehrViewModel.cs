/*
 * Supplies localized labels for the "Mehr" page. Each label is looked up on every read through a
 * LanguageManager resolved once from the service locator, so the values follow the current
 * language without any reset.
 */
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
    public class MehrViewModel
    {
        /// <summary>
        /// Resolved during construction, so the service locator must already be configured when
        /// this view model is created.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public string AboutAppText => languageManager.GetTranslatedString("statusapp.aboutapp");

        public string FleetappPromotionText => languageManager.GetTranslatedString("statusapp.menuFleetapp");

        public string InAppPurchasesText => languageManager.GetTranslatedString("statusapp.menuInAppPurchases");

        public string SpracheÄndernText => languageManager.GetTranslatedString("statusapp.sprachewaehlen");

        public string RechtlicheHinweiseText => languageManager.GetTranslatedString("statusapp.copyrighthinweis");

        public string VersionText => languageManager.GetTranslatedString("statusapp.menuInfo");

        public string PageTitle => languageManager.GetTranslatedString("statusapp.mehr");

        public string AbmeldenText => languageManager.GetTranslatedString("statusapp.login.abmelden");
        public string AngemeldetAlsText { 
            get {
                // With no current login, an empty string fills the placeholder instead of null.
                string username = ServiceLocator.Current.GetInstance<LoginService>().CurrentLogin?.Username ?? string.Empty;
                return string.Format(languageManager.GetTranslatedString("statusapp.login.angemeldetals"), username); 
            } 
        }
    }
}
