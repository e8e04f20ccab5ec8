/*
 * Supplies shop texts and store links in the current language. Every property access resolves the
 * LanguageManager through the service locator again, so the values follow a language change
 * without any reset.
 */
using System;
using BrimeVo.Data.Translation;
using CommonServiceLocator;

namespace BrimeVo.ViewModels
{
    public class ShopViewModel
    {
        public string Bild => "Plaketten_all_GZ.png";
        public string Titel => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.shopTitle");
        public string Erklärung => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.shopSubtitle");
        public string ButtonText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.shopKaufen");

        /// <summary>
        /// The path is built from the lower-cased language code followed by the translated shop
        /// path segment. The iOS and Android links differ only in their tracking keyword.
        /// </summary>
        public string ShopLinkiOS => $"https://www.shop.example/{ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Sprachkürzel.ToLower()}/{ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.onlineshop")}?mtm_campaign=app&mtm_kwd=ios";
        public string ShopLinkAndroid => $"https://www.shop.example/{ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Sprachkürzel.ToLower()}/{ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.onlineshop")}?mtm_campaign=app&mtm_kwd=droid";
    }
}
