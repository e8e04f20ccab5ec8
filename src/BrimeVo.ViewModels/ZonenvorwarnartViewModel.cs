/*
 * Wraps a kind of zone pre-warning, tolerating a null record, and picks one of three translated
 * titles depending on whether a date falls before, on or after today.
 */
using System;
using BrimeVo.Helpers;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class ZonenvorwarnartViewModel
    {
        readonly Zonenvorwarnart zonenvorwarnart;
        Lazy<ZonenvorwarnartTranslation> translation;

        /// <summary>
        /// A null record gives Id 0 and a zero Gültigkeit instead of throwing.
        /// </summary>
        public int Id => this.zonenvorwarnart?.Id ?? 0;
        public TimeSpan Gültigkeit => this.zonenvorwarnart?.Gültigkeit ?? new TimeSpan();
        public string TitelGegenwart => this.translation.Value?.TitelGegenwart;
        public string TitelVergangenheit => this.translation.Value?.TitelVergangenheit;
        public string TitelZukunft => this.translation.Value?.TitelZukunft;

        public ZonenvorwarnartViewModel(Zonenvorwarnart zonenvorwarnart)
        {
            this.zonenvorwarnart = zonenvorwarnart;
            this.ResetTranslation();
        }

        public void ResetTranslation()
        {
            this.translation = new Lazy<ZonenvorwarnartTranslation>(() =>
            {
                using (var repo = new ZonenvorwarnartTranslationRepository())
                {
                    return repo.GetByZonenvorwarnartAndCurrentLanguage(this.zonenvorwarnart);
                }
            });
        }

        public string GetTitelForDate(DateTime forDate)
        {
            // Compares calendar dates only, so any time on today's date counts as the present. For
            // example, yesterday at 23:59 gives TitelVergangenheit and today at 00:00 gives
            // TitelGegenwart. DateTime.Today is local time, and the comparison ignores
            // DateTimeKind.
            if(forDate.Date < DateTime.Today)
            {
                return this.TitelVergangenheit;
            }
            if(forDate.Date == DateTime.Today)
            {
                return this.TitelGegenwart;
            }
            return this.TitelZukunft;
        }
    }
}
