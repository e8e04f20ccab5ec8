using BrimeVo.Data;
using BrimeVo.Data.Translation;
using System;
using System.Linq;

namespace BrimeVo.ViewModels
{
    /// <summary>
    /// The view model to use during user onboarding process.
    /// </summary>
    public class OnboardingViewModel
    {
        /// <summary>
        /// The selected <see cref="OnboardingFahrzeugtyp"/>.
        /// </summary>
        public OnboardingFahrzeugtyp Fahrzeugtyp { get; set; }

        /// <summary>
        /// The generated <see cref="FahrzeugViewModel"/> from user onboarding information.
        /// </summary>
        public FahrzeugViewModel Fahrzeug { get; } = new FahrzeugViewModel();

        /// <summary>
        /// The selected source for the <see cref="FahrzeugartViewModel"/>.
        /// </summary>
        public Lazy<OnboardingFahrzeugartSelectionViewModel> FahrzeugartSelectionViewModel { get; private set; }
        /// <summary>
        /// The selected source for the <see cref="KraftstoffViewModel"/>.
        /// </summary>
        public Lazy<KraftstoffSelectionViewModel> KraftstoffSelectionViewModel { get; private set; }
        /// <summary>
        /// The selected source for the <see cref="PlakettengruppeViewModel"/>.
        /// </summary>
        public Lazy<PlakettengruppeSelectionViewModel> PlakettengruppeSelectionViewModel { get; private set; }

        private readonly LanguageManager languageManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>();

        /// <summary>
        /// Localized title for start page of onboarding process.
        /// </summary>
        public string StartTitel => languageManager.GetTranslatedString("statusapp.onboarding.start.title");
        /// <summary>
        /// Localized subtitle for start page of onboarding process.
        /// </summary>
        public string StartUntertitel => languageManager.GetTranslatedString("statusapp.onboarding.start.subtitle");
        /// <summary>
        /// Localized button text for selecting <see cref="OnboardingFahrzeugtyp.Motorisiert"/> on start page of onboarding process.
        /// </summary>
        public string StartMotorisiertButtonText => languageManager.GetTranslatedString("statusapp.onboarding.start.buttonmotorisiert");
        /// <summary>
        /// Localized button text for selecting <see cref="OnboardingFahrzeugtyp.Unmotorisiert"/> on start page of onboarding process.
        /// </summary>
        public string StartUnmotorisiertButtonText => languageManager.GetTranslatedString("statusapp.onboarding.start.buttonunmotorisiert");
        /// <summary>
        /// Localized text for the selection page for <see cref="FahrzeugViewModel.Fahrzeugart"/>.
        /// </summary>
        public string SelectFahrzeugartTitel => languageManager.GetTranslatedString("statusapp.onboarding.fahrzeugart.titel");
        /// <summary>
        /// Localized text for the selection page for <see cref="FahrzeugViewModel.Kraftstoff"/>.
        /// </summary>
        public string SelectKraftstoffTitel => languageManager.GetTranslatedString("statusapp.onboarding.kraftstoff.titel");
        /// <summary>
        /// Localized text for the selection page for <see cref="FahrzeugViewModel.Plaketten"/>.
        /// </summary>
        public string SelectPlakettenTitel => languageManager.GetTranslatedString("statusapp.onboarding.plaketten.titel");
        /// <summary>
        /// Localized title for <see cref="FahrzeugViewModel.Name"/>.
        /// </summary>
        public string FahrzeugNameTitel => languageManager.GetTranslatedString("statusapp.onboarding.name.titel");
        /// <summary>
        /// Localized placeholder text for <see cref="FahrzeugViewModel.Name"/>.
        /// </summary>
        public string FahrzeugNamePlaceholder => languageManager.GetTranslatedString("statusapp.fahrzeugname.platzhalter");
        /// <summary>
        /// Localized "Next" button text.
        /// </summary>
        public string WeiterButtonText => languageManager.GetTranslatedString("statusapp.weiter");
        /// <summary>
        /// Localized "Back" button text.
        /// </summary>
        public string ZurückButtonText => languageManager.GetTranslatedString("statusapp.zurueck");
        /// <summary>
        /// Localized "Done" button text.
        /// </summary>
        public string FertigButtonText => languageManager.GetTranslatedString("statusapp.fertig");
        /// <summary>
        /// Localized title for alert when a <see cref="FahrzeugViewModel.Fahrzeugart"/> is selected that is not available in current app edition.
        /// </summary>
        public string FunktionNichtVerfügbarTitle => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.funktion.titel");
        /// <summary>
        /// Localized text for alert when a <see cref="FahrzeugViewModel.Fahrzeugart"/> is selected that is not available in current app edition.
        /// </summary>
        public string FunktionNichtVerfügbarMessageBasic => languageManager.GetTranslatedString("statusapp.nichtverfuegbar.busselkw");
        /// <summary>
        /// Localized "OK" text for confirming an alert (<see cref="FunktionNichtVerfügbarTitle"/>).
        /// </summary>
        public string OkText => languageManager.GetTranslatedString("statusapp.ok");

        /// <summary>
        /// Initializes a new instance of the <see cref="OnboardingViewModel"/> class.
        /// </summary>
        public OnboardingViewModel() { }

        public void InitializeFahrzeugartSelectionViewModel()
        {
            FahrzeugartSelectionViewModel = new Lazy<OnboardingFahrzeugartSelectionViewModel>(() => new OnboardingFahrzeugartSelectionViewModel(Fahrzeugtyp));
        }
        public void InitializeKraftstoffSelectionViewModel()
        {
            KraftstoffSelectionViewModel = new Lazy<KraftstoffSelectionViewModel>(() => new KraftstoffSelectionViewModel(Fahrzeug.Fahrzeugart.Kraftstoffe, Fahrzeug.Kraftstoff));
        }
        public void InitializePlakettengruppeSelectionViewModel()
        {
            PlakettengruppeSelectionViewModel = new Lazy<PlakettengruppeSelectionViewModel>(() => new PlakettengruppeSelectionViewModel(Fahrzeug));
        }

        /// <summary>
        /// Indicates whether a specified <see cref="FahrzeugartViewModel"/> is either motorized or <see cref="FahrzeugartViewModel.KandidatAnhänger"/>.<br />
        /// This indicator is used, because GZ app (as opposed to Flotte app) does <b>not</b> display Anhänger.
        /// </summary>
        /// <param name="fahrzeugart">The <see cref="FahrzeugartViewModel"/> whose indicator to check.</param>
        /// <returns><c>true</c> if vehicle type is allowed; otherwise <c>false</c>.</returns>
        public bool IstFahrzeugartErlaubt(FahrzeugartViewModel fahrzeugart) => IstFahrzeugartErlaubt(fahrzeugart.Id);

        /// <inheritdoc cref="IstFahrzeugartErlaubt(FahrzeugartViewModel)"/>
        /// <param name="fahrzeugartId">The <see cref="Models.Fahrzeugart.Id"/> whose indicator to check.</param>
        public bool IstFahrzeugartErlaubt(int fahrzeugartId) => !FahrzeugartRepository.NurFlottenappFahrzeugartenIds.Contains(fahrzeugartId);
    }
}
