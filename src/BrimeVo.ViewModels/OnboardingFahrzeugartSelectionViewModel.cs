/*
 * Builds the sectioned list of vehicle kinds the user chooses one from during onboarding. The
 * constructor loads either the motorized or the unmotorized kinds and groups them by category id.
 * Each group becomes a section titled with that category's title. The title and button texts are
 * looked up on every read, so they follow the language current at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using CommonServiceLocator;

namespace BrimeVo.ViewModels
{
    /// <summary>
    /// The view model to use when user is to select a <see cref="FahrzeugartViewModel"/> during the user onboarding process.
    /// </summary>
    public class OnboardingFahrzeugartSelectionViewModel : ISingleSelectionSource<FahrzeugartViewModel>
    {
        /// <summary>
        /// Resolved from the service locator when the instance is created, so the locator must
        /// already be set up before construction.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public string Title => this.languageManager.GetTranslatedString("statusapp.onboarding.fahrzeugart.titel");

        public string CancelText => this.languageManager.GetTranslatedString("statusapp.abbrechen");

        public string DoneText => this.languageManager.GetTranslatedString("statusapp.fertig");

        /// <summary>
        /// The user selected item.
        /// </summary>
        public FahrzeugartViewModel SelectedItem { get; set; }
        /// <summary>
        /// <inheritdoc cref="ISingleSelectionSource{T}.Sections"/>
        /// </summary>
        public IReadOnlyList<Section<FahrzeugartViewModel>> Sections { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnboardingFahrzeugartSelectionViewModel"/> class.
        /// </summary>
        /// <param name="fahrzeugtyp"><see cref="OnboardingViewModel.Fahrzeugtyp"/></param>
        public OnboardingFahrzeugartSelectionViewModel(OnboardingFahrzeugtyp fahrzeugtyp)
        {
            using (var repK = new FahrzeugkategorieRepository())
            {
                using (var repA = new FahrzeugartRepository())
                {
                    // For any value other than the two handled cases, Sections is left null.
                    switch (fahrzeugtyp)
                    {
                        case OnboardingFahrzeugtyp.Motorisiert:
                            // For example, three motorized kinds with category ids 5, 5 and 7 give
                            // two sections: two items under category 5's title, then one item
                            // under category 7's title.
                            var motorisierterKategorienGruppen = repA.GetMotorisiert()
                                .GroupBy((fahrzeugart) => fahrzeugart.KategorieId, (fahrzeugart) => new FahrzeugartViewModel(fahrzeugart))
                                .Select((groupedFahrzeugarten) => new
                                {
                                    groupedFahrzeugarten,
                                    fahrzeugkategorie = new FahrzeugkategorieViewModel(repK.GetById(groupedFahrzeugarten.Key))
                                }).Select((a) => new Section<FahrzeugartViewModel>(a.fahrzeugkategorie.Titel, a.groupedFahrzeugarten.ToList()));
                            // ToList forces the grouping and the repK.GetById calls to run now,
                            // while both repositories are still open; enumerating later would call
                            // repK after it has been disposed.
                            Sections = motorisierterKategorienGruppen.ToList();
                            break;
                        case OnboardingFahrzeugtyp.Unmotorisiert:
                            // Same grouping as the motorized case, applied to the unmotorized
                            // kinds.
                            var unmotorisierterKategorienGruppen = repA.GetUnmotorisiert()
                                .GroupBy((fahrzeugart) => fahrzeugart.KategorieId, (fahrzeugart) => new FahrzeugartViewModel(fahrzeugart))
                                .Select((groupedFahrzeugarten) => new
                                {
                                    groupedFahrzeugarten,
                                    fahrzeugkategorie = new FahrzeugkategorieViewModel(repK.GetById(groupedFahrzeugarten.Key))
                                }).Select((a) => new Section<FahrzeugartViewModel>(a.fahrzeugkategorie.Titel, a.groupedFahrzeugarten.ToList()));
                            Sections = unmotorisierterKategorienGruppen.ToList();
                            break;
                    }
                }
            }
        }
    }
}
