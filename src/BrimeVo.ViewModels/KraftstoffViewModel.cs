/*
 * Wraps a Kraftstoff record for display, passing its id and image straight through and loading its
 * translated title from the repository only when Titel is first read, in whatever language is
 * current at that moment.
 */
using System;
using BrimeVo.Helpers;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class KraftstoffViewModel : IIdentifiable
    {
        readonly Kraftstoff kraftstoff;
        Lazy<KraftstoffTranslation> translation;

        public KraftstoffViewModel(Kraftstoff kraftstoff)
        {
            this.kraftstoff = kraftstoff;
            // Creates the lazy translation. Without it, Titel would dereference a null field.
            // Calling it again later makes the next read query the then-current language.
            this.ResetTranslation();
        }

        public int Id => this.kraftstoff.Id;
        public string Titel => this.translation.Value?.Titel;
        public string Bild => this.kraftstoff.Bild;

        public void ResetTranslation()
        {
            this.translation = new Lazy<KraftstoffTranslation>(() =>
            {
                using (var repo = new KraftstoffTranslationRepository())
                {
                    return repo.GetByKraftstoffAndCurrentLanguage(this.kraftstoff);
                }
            });
        }

        public override string ToString()
        {
            return this.Titel;
        }
    }
}
