/*
 * Wraps a Sondereigenschaft record and loads its translated title lazily on first access to Titel,
 * the only property besides the id.
 */
using System;
using System.Diagnostics;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    [DebuggerDisplay("Sondereigenschaft {Id}: {Titel}")]
    public class SondereigenschaftViewModel
    {
        readonly Sondereigenschaft sondereigenschaft;
        Lazy<SondereigenschaftTranslation> translation;

        public SondereigenschaftViewModel(Sondereigenschaft sondereigenschaft)
        {
            this.sondereigenschaft = sondereigenschaft;
            // Without this the Lazy field stays null and Titel throws. Calling it again later
            // forces the next read to query the then-current language.
            this.ResetTranslation();
        }

        public int Id => this.sondereigenschaft.Id;
        public string Titel => this.translation.Value?.Titel;

        public void ResetTranslation()
        {
            this.translation = new Lazy<SondereigenschaftTranslation>(() =>
            {
                using (var repo = new SondereigenschaftTranslationRepository())
                {
                    return repo.GetBySondereigenschaftAndCurrentLanguage(this.sondereigenschaft);
                }
            });
        }

        public override string ToString()
        {
            // A missing translation leaves the title part empty instead of throwing.
            return $"Sondereigenschaft {this.Id}: {this.Titel}";
        }
    }
}
