/*
 * Supplies the promotion page title and its text, with the translated promotion string's line
 * breaks normalized to the platform newline before FormattedString.Parse.
 */
using BrimeVo.Data.Translation;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Models;
using BrimeVo.Services;
using CommonServiceLocator;
using BrimeVo.Helpers;
using System;

namespace BrimeVo.ViewModels
{
    public class FleetappPromotionViewModel
    {
        public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.menuFleetapp");
        public FormattedString PromotionText { get; }

        public FleetappPromotionViewModel()
        {
            // "\r\n" comes first in the separator array, so a Windows line break is taken as one
            // break and does not produce an extra empty line. StringSplitOptions.None keeps
            // deliberate blank lines.
            var lines = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fleetapppromotion")
                .Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

            PromotionText = FormattedString.Parse(string.Join(Environment.NewLine, lines));
        }
    }
}
