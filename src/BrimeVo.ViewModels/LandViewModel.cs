/*
 * Wraps a Land record and lazily loads its translated title, zones and badges, each through a
 * short-lived repository opened on first access. The constructor must run ResetTranslation and
 * InitializeLazyFields before any property is read, because the properties only dereference the
 * Lazy fields. Titel falls back to the local name when the translation's title is null or empty.
 * Flagge maps the id to a flag symbol.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class LandViewModel
    {
        readonly Land land;
        /// <summary>
        /// ResetTranslation replaces this, so the next read of Titel queries again in the
        /// then-current language. Zones and badges are built once and never reset.
        /// </summary>
        Lazy<LandTranslation> translation;
        Lazy<ReadOnlyCollection<ZoneViewModel>> zonen;
        Lazy<ReadOnlyCollection<PlaketteViewModel>> plaketten;

        public int Id => this.land.Id;

        public string Titel
        {
            get
            {
                // A translation record must exist for this read to succeed. Only its title may be
                // empty, and then the local name is used: an empty Titel yields TitelLocal.
                var titel = this.translation.Value.Titel;
                if (!string.IsNullOrEmpty(titel))
                {
                    return titel;
                }
                return this.land.TitelLocal;
            }
        }

        public string TitelLocal => this.land.TitelLocal;
        public string Bild => this.land.Bild;
        public ReadOnlyCollection<ZoneViewModel> Zonen => this.zonen.Value;
        public ReadOnlyCollection<PlaketteViewModel> Plaketten => this.plaketten.Value;

        public string Flagge
        {
            get
            {
                // An id with no case gives "?" instead of throwing, so a country without a mapping
                // shows a placeholder.
                switch (this.Id)
                {
                    case LandRepository.Belgien:
                        return "🇧🇪";
                    case LandRepository.Deutschland:
                        return "🇩🇪";
                    case LandRepository.Dänemark:
                        return "🇩🇰";
                    case LandRepository.Finnland:
                        return "🇫🇮";
                    case LandRepository.Frankreich:
                        return "🇫🇷";
                    case LandRepository.Griechenland:
                        return "🇬🇷";
                    case LandRepository.Großbritannien:
                        return "🇬🇧";
                    case LandRepository.Niederlande:
                        return "🇳🇱";
                    case LandRepository.Norwegen:
                        return "🇳🇴";
                    case 170: // Polen
                        return "🇵🇱";
                    case LandRepository.Portugal:
                        return "🇵🇹";
                    case LandRepository.Schweden:
                        return "🇸🇪";
                    case LandRepository.Schweiz:
                        return "🇨🇭";
                    case LandRepository.Spanien:
                        return "🇪🇸";
                    case LandRepository.Tschechien:
                        return "🇨🇿";
                    case LandRepository.Ungarn:
                        return "🇭🇺";
                    case LandRepository.Österreich:
                        return "🇦🇹";
                    default:
                        return "?";
                }
            }
        }

        public LandViewModel(Land land)
        {
            this.land = land;
            this.ResetTranslation();
            this.InitializeLazyFields();
        }

        void InitializeLazyFields()
        {
            // ToList materialises the zones while the repository is still open. Lazy caches the
            // result, so later reads of Zonen do not reach the repository again.
            zonen = new Lazy<ReadOnlyCollection<ZoneViewModel>>(() => { 
                using (var repo = new ZoneRepository())
                {
                    return new ReadOnlyCollection<ZoneViewModel>(repo.GetByLand(this.land).Select(z => new ZoneViewModel(z)).ToList());
                }
            });

            plaketten = new Lazy<ReadOnlyCollection<PlaketteViewModel>>(() => {
                using (var repo = new PlaketteRepository())
                {
                    return new ReadOnlyCollection<PlaketteViewModel>(repo.GetByLand(this.land).Select(p => new PlaketteViewModel(p)).ToList());
                }
            });
        }

        public void ResetTranslation()
        {
            // Lazy built from a factory alone is thread-safe by default, so concurrent first reads
            // of Titel run the query once.
            this.translation = new Lazy<LandTranslation>(() =>
            {
                using (var repo = new LandTranslationRepository())
                {
                    return repo.GetByLandAndCurrentLanguage(this.land);
                }
            });
        }
    }
}
