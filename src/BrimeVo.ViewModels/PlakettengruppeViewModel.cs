/*
 * Wraps a Plakettengruppe record and lazily resolves its country, its badges, its default badge
 * and its translated title through repositories, plus a shop view model that needs no data.
 * Plaketten and DefaultPlakette come from separate queries, so the default badge is a different
 * PlaketteViewModel instance from the matching entry in Plaketten, and reference comparisons
 * between the two fail.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class PlakettengruppeViewModel
    {
        readonly Plakettengruppe plakettengruppe;
        Lazy<PlakettengruppeTranslation> translation;

        Lazy<LandViewModel> land;
        Lazy<ShopViewModel> shop;
        Lazy<ReadOnlyCollection<PlaketteViewModel>> plaketten;
        Lazy<PlaketteViewModel> defaultPlakette;

        public int Id => this.plakettengruppe.Id;
        public int LandId => this.plakettengruppe.LandId;
        public LandViewModel Land => this.land.Value;
        public ShopViewModel Shop => this.shop.Value;
        /// <summary>
        /// Null when no translation exists for the current language.
        /// </summary>
        public string Titel => this.translation.Value?.Titel;
        public ReadOnlyCollection<PlaketteViewModel> Plaketten => this.plaketten.Value;
        public PlaketteViewModel DefaultPlakette => this.defaultPlakette.Value;

        public PlakettengruppeViewModel(Plakettengruppe plakettengruppe)
        {
            this.plakettengruppe = plakettengruppe;
            this.ResetTranslation();
            this.InitializeLazyFields();
        }

        void InitializeLazyFields()
        {
            this.land = new Lazy<LandViewModel>(() => {
                using (var landRepo = new LandRepository())
                {
                    return new LandViewModel(landRepo.GetById(this.LandId));
                }
            });

            // Takes nothing from the group. Lazy only makes every read of Shop return the same
            // instance.
            this.shop = new Lazy<ShopViewModel>(() => new ShopViewModel());

            this.plaketten = new Lazy<ReadOnlyCollection<PlaketteViewModel>>(() => {
                using (var repo = new PlaketteRepository())
                {
                    return new ReadOnlyCollection<PlaketteViewModel>(repo.GetByGruppe(this.plakettengruppe).Select(p => new PlaketteViewModel(p)).ToList());
                }
            });

            this.defaultPlakette = new Lazy<PlaketteViewModel>(() => {
                using (var repo = new PlaketteRepository())
                {
                    // The result goes straight into PlaketteViewModel, whose constructor throws
                    // ArgumentNullException if the group has no default badge.
                    return new PlaketteViewModel(repo.GetDefaultByGruppe(this.plakettengruppe));
                }
            });
        }

        public void ResetTranslation()
        {
            this.translation = new Lazy<PlakettengruppeTranslation>(() =>
            {
                using (var repo = new PlakettengruppeTranslationRepository())
                {
                    return repo.GetByPlakettengruppeAndCurrentLanguage(this.plakettengruppe);
                }
            });
        }
    }
}
