/*
 * Wraps a Fahrzeugart model for display and defers every repository lookup until a property is
 * first read. The constructor rejects a null model, then sets up lazy loaders for the
 * current-language translation, the category view model, and the fuel and Euronorm lists. Each
 * loader opens and disposes its own repository. Only the translation can be rebuilt afterwards
 * through ResetTranslation, while the category and both lists stay cached for the object's
 * lifetime.
 */
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrimeVo.ViewModels
{
    public class FahrzeugartViewModel : IIdentifiable
    {
        private readonly Fahrzeugart fahrzeugart;
        private Lazy<FahrzeugartTranslation> translation;
        private Lazy<FahrzeugkategorieViewModel> kategorie;
        private Lazy<ReadOnlyCollection<KraftstoffViewModel>> kraftstoffe;
        private Lazy<ReadOnlyCollection<EuronormViewModel>> euronormen;

        public int Id => fahrzeugart.Id;
        public int KategorieId => fahrzeugart.KategorieId;
        public FahrzeugkategorieViewModel Kategorie => kategorie.Value;
        /// <summary>
        /// These translation-backed properties dereference the loaded translation directly, so a
        /// missing translation surfaces as an exception on first read.
        /// </summary>
        public string Titel => translation.Value.Titel;
        public string Fahrzeugklasse => translation.Value.Fahrzeugklasse;
        /// <summary>
        /// Inserts the vehicle class into the localized format string, so a format of "Klasse {0}"
        /// with class "B" would yield "Klasse B".
        /// </summary>
        public string FahrzeugklasseMitTitel => string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.fahrzeugklasse"), translation.Value.Fahrzeugklasse);
        /// <summary>
        /// A vehicle type counts as unmotorized when its translated class is null or empty.
        /// </summary>
        public bool IsUnmotorisiert => string.IsNullOrEmpty(translation.Value.Fahrzeugklasse);
        public string Bild => fahrzeugart.Bild;
        public ReadOnlyCollection<KraftstoffViewModel> Kraftstoffe => kraftstoffe.Value;
        public ReadOnlyCollection<EuronormViewModel> Euronormen => euronormen.Value;

        public FahrzeugartViewModel(Fahrzeugart fahrzeugart)
        {
            this.fahrzeugart = fahrzeugart ?? throw new ArgumentNullException(nameof(fahrzeugart));
            ResetTranslation();
            InitializeLazyFields();
        }

        #region Lazy fiels

        private void InitializeLazyFields()
        {
            // The category is looked up by KategorieId and wrapped in a new view model, so it is
            // not shared with other instances.
            kategorie = new Lazy<FahrzeugkategorieViewModel>((() =>
            {
                using (var kategorieRepository = new FahrzeugkategorieRepository())
                    return new FahrzeugkategorieViewModel(kategorieRepository.GetById(fahrzeugart.KategorieId));
            }));

            kraftstoffe = new Lazy<ReadOnlyCollection<KraftstoffViewModel>>((() => {
                using (var kraftstoffRepository = new KraftstoffRepository())
                    return new ReadOnlyCollection<KraftstoffViewModel>(kraftstoffRepository.GetByFahrzeugart(fahrzeugart).Select((k => new KraftstoffViewModel(k))).ToList());
            }));

            euronormen = new Lazy<ReadOnlyCollection<EuronormViewModel>>((() => {
                using (var euronormRepository = new EuronormRepository())
                    return new ReadOnlyCollection<EuronormViewModel>(euronormRepository.GetByFahrzeugart(fahrzeugart).Select((e => new EuronormViewModel(e))).ToList());
            }));
        }
        #endregion

        /// <summary>
        /// Replacing the Lazy makes the next translation read query the repository again, picking
        /// up whichever language is current at that time.
        /// </summary>
        public void ResetTranslation() {
            translation = new Lazy<FahrzeugartTranslation>((() => {
                using (var translationRepository = new FahrzeugartTranslationRepository())
                    return translationRepository.GetByFahrzeugartAndCurrentLanguage(fahrzeugart);
            }));
        }
        public override string ToString() => Titel;
    }
}
