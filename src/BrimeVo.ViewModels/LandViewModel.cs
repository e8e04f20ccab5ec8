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
        Lazy<LandTranslation> translation;
        Lazy<ReadOnlyCollection<ZoneViewModel>> zonen;
        Lazy<ReadOnlyCollection<PlaketteViewModel>> plaketten;

        public int Id => this.land.Id;

        public string Titel
        {
            get
            {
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
                switch (this.Id)
                {
                    case 20: // Belgien
                        return "🇧🇪";
                    case 54: // Deutschland
                        return "🇩🇪";
                    case 56: // Dänemark
                        return "🇩🇰";
                    case 67: // Finnland
                        return "🇫🇮";
                    case 72: // Frankreich
                        return "🇫🇷";
                    case 85: // Griechenland
                        return "🇬🇷";
                    case 74: // Großbritannien
                        return "🇬🇧";
                    case 157: // Niederlande
                        return "🇳🇱";
                    case 158: // Norwegen
                        return "🇳🇴";
                    case 170: // Polen
                        return "🇵🇱";
                    case 174: // Portugal
                        return "🇵🇹";
                    case 186: // Schweden
                        return "🇸🇪";
                    case 41: // Schweiz
                        return "🇨🇭";
                    case 65: // Spanien
                        return "🇪🇸";
                    case 53: // Tschechische Republik
                        return "🇨🇿";
                    case 95: // Ungarn
                        return "🇭🇺";
                    case 13: // Österreich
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
