/*
 * Wraps a Euronorm model for display, exposing its Id and a title fetched lazily from the
 * translation repository for the current language. ResetTranslation discards the cached
 * translation, so the next Titel read queries the repository again.
 */
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Models;
using System;

namespace BrimeVo.ViewModels 
{
    public class EuronormViewModel : IIdentifiable
    {
        private readonly Euronorm euronorm;
        private Lazy<EuronormTranslation> translation;

        public int Id => euronorm.Id;
        /// <summary>
        /// A missing translation yields a null Titel rather than an exception, and ToString then
        /// returns null.
        /// </summary>
        public string Titel => translation.Value?.Titel;

        public EuronormViewModel(Euronorm euronorm) 
        {
            this.euronorm = euronorm;
            ResetTranslation();
        }

        public void ResetTranslation() 
        {
            translation = new Lazy<EuronormTranslation>((() => {
                using (var translationRepository = new EuronormTranslationRepository())
                    return translationRepository.GetByEuronormAndCurrentLanguage(euronorm);
            }));
        }

        public override string ToString() => Titel;
    }
}
