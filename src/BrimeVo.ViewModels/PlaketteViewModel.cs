/*
 * Wraps a Plakette record, which must be non-null, and lazily resolves its country, badge group,
 * zones and translated title through repositories opened only on first access. Land and
 * Plakettengruppe are fetched by the foreign ids stored on the record, so every PlaketteViewModel
 * creates its own LandViewModel and PlakettengruppeViewModel instead of sharing them.
 * DebuggerDisplay and ToString both read Titel and Land, so printing an instance or inspecting it
 * in the debugger triggers those lookups.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    [DebuggerDisplay("Plakette {Id}: {Titel} ({Land.TitelLocal})")]
    public class PlaketteViewModel : IIdentifiable
    {
        readonly Plakette plakette;
        Lazy<PlaketteTranslation> translation;

        Lazy<LandViewModel> land;
        Lazy<PlakettengruppeViewModel> plakettengruppe;
        Lazy<ReadOnlyCollection<ZoneViewModel>> zonen;

        public int Id => this.plakette.Id;
        public bool IsDefault => this.plakette.IsDefault;
        public int LandId => this.plakette.LandId;
        public LandViewModel Land => this.land.Value;
        public int PlakettengruppeId => this.plakette.PlakettengruppeId;
        public PlakettengruppeViewModel Plakettengruppe => this.plakettengruppe.Value;
        /// <summary>
        /// Requires a translation record for the current language. A null result from the
        /// repository makes this read throw NullReferenceException.
        /// </summary>
        public string Titel => this.translation.Value.Titel;
        public string Bild => this.plakette.Bild;
        public ReadOnlyCollection<ZoneViewModel> Zonen => this.zonen.Value;

        public PlaketteViewModel(Plakette plakette)
        {
            // Checking here means a null record fails at construction, not later inside one of the
            // lazy lambdas that all dereference it.
            this.plakette = plakette ?? throw new ArgumentNullException("plakette");
            this.ResetTranslation();
            this.InitializeLazyFields();
        }

        void InitializeLazyFields()
        {
            this.land = new Lazy<LandViewModel>(() => {
                                  using (var landRepo = new LandRepository())
                                  {
                                      // Each badge builds a new LandViewModel with its own lazy
                                      // fields, so two badges of the same country do not share
                                      // cached zones or translations.
                                      return new LandViewModel(landRepo.GetById(this.plakette.LandId));
                                  }
                              });

            this.plakettengruppe = new Lazy<PlakettengruppeViewModel>(() => {
                                              using (var plakettengruppeRepo = new PlakettengruppeRepository())
                                              {
                                                  return new PlakettengruppeViewModel(plakettengruppeRepo.GetById(this.plakette.PlakettengruppeId));
                                              }
                                          });

            this.zonen = new Lazy<ReadOnlyCollection<ZoneViewModel>>(() => {
                                                        using (var repo = new ZoneRepository())
                                                        {
                                                            return new ReadOnlyCollection<ZoneViewModel>(repo.GetByPlakette(this.plakette).Select(z => new ZoneViewModel(z)).ToList());
                                                        }
                                                    });
        }

        public void ResetTranslation()
        {
            this.translation = new Lazy<PlaketteTranslation>(() =>
            {
                using (var repo = new PlaketteTranslationRepository())
                {
                    return repo.GetByPlaketteAndCurrentLanguage(this.plakette);
                }
            });
        }

        public override string ToString()
        {
            // Prints "n/a" when the country's local name is null. For example, Id 5 with a null
            // TitelLocal gives "Plakette 5: <Titel> (n/a)".
            return $"Plakette {this.Id}: {this.Titel} ({this.Land?.TitelLocal ?? "n/a"})";
        }
    }
}
