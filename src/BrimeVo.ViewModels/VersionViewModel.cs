using System;
using BrimeVo.Data.Translation;
using CommonServiceLocator;
using BrimeVo.Helpers;

namespace BrimeVo.ViewModels
{
	public class VersionViewModel
	{
	    public string Logo => "GZ_RZ_RGB.png";
        public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.menuInfo");
        /// <summary>
        /// Only the Basic edition gets the basic title; every other edition shows the fleet title.
        /// </summary>
        public string AppName => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString(ServiceLocator.Current.GetInstance<IVersionHelper>().Edition == AppEdition.Basic ? "statusapp.appTitel.basic" : "statusapp.appTitel.fleet");
        public string Copyright => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.copyright");
        public string Version { get; }

        public VersionViewModel()
        {
            var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            // Built once at construction, so a later language change does not update it. The other
            // texts are translated again on every read.
            Version = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.version") + Environment.NewLine + versionHelper.AppVersion;
        }
	}
}
