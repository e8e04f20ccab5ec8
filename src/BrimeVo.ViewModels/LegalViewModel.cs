/*
 * Supplies the legal page title, the legal text and the done-button text. Each is looked up
 * through LanguageManager on every read, so each read reflects the current translation.
 */
using BrimeVo.Data.Translation;
using BrimeVo.Services;
using CommonServiceLocator;
using BrimeVo.Helpers.StringManipulation;

namespace BrimeVo.ViewModels
{
	public class LegalViewModel
    {
        public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.copyrighthinweis");
        public string LegalText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.copyrighttext");
        public string DoneText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fertig");
    }
}
