/*
 * Wraps a Fahrzeugkategorie model, exposing its Id and a title taken from the current-language
 * translation, which is fetched lazily on the first Titel read.
 */
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;
using System;

namespace BrimeVo.ViewModels
{
    public class FahrzeugkategorieViewModel
    {
        private readonly Fahrzeugkategorie fahrzeugkategorie;
        private Lazy<FahrzeugkategorieTranslation> translation;

        public int Id => fahrzeugkategorie.Id;
        public string Titel => translation.Value.Titel;

        public FahrzeugkategorieViewModel(Fahrzeugkategorie fahrzeugkategorie)
        {
            this.fahrzeugkategorie = fahrzeugkategorie;
            ResetTranslation();
        }

        /// <summary>
        /// Swaps in a fresh loader, so the next Titel read opens a new repository and reflects the
        /// language current at that moment.
        /// </summary>
        public void ResetTranslation() {
            translation = new Lazy<FahrzeugkategorieTranslation>((() => {
                using (var translationRepository = new FahrzeugkategorieTranslationRepository())
                    return translationRepository.GetByFahrzeugkategorieAndCurrentLanguage(fahrzeugkategorie);
            }));
        }
    }
}
