/*
 * Builds the text for an about-the-app page by fetching six translated strings from the
 * LanguageManager held in the service locator, joining them with blank lines and parsing the
 * result into a FormattedString.
 */
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers.StringManipulation;
using System;

namespace BrimeVo.ViewModels
{
    public class AboutAppViewModel
    {
        /// <summary>
        /// The title is looked up again on each read, while AboutAppText is built only once, in the
        /// constructor.
        /// </summary>
        public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.aboutapp");
        public FormattedString AboutAppText { get; }

        public AboutAppViewModel()
        {
            var lm = ServiceLocator.Current.GetInstance<LanguageManager>();

            var title1 = lm.GetTranslatedString("statusapp.aboutapp.1");
            var title2 = lm.GetTranslatedString("statusapp.aboutapp.2");
            var title3 = lm.GetTranslatedString("statusapp.aboutapp.3");
            var title4 = lm.GetTranslatedString("statusapp.aboutapp.4");
            var info5 = lm.GetTranslatedString("statusapp.aboutapp.5");
            var info6 = lm.GetTranslatedString("statusapp.aboutapp.6");

            // Two newlines between parts leave a blank line between them, so the six strings
            // become six paragraphs.
            AboutAppText = FormattedString.Parse(string.Join(Environment.NewLine + Environment.NewLine, title1, title2, title3, title4, info5, info6));
        }
    }
}
