/*
 * Wraps a zone pre-warning record, which must be non-null, and lazily resolves the zone and the
 * kind of warning it refers to by their stored ids. IsWarnung depends on that kind, so its first
 * read triggers the kind lookup.
 */
using System;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class ZonenvorwarnungViewModel
    {
        readonly Zonenvorwarnung zonenvorwarnung;
        Lazy<ZoneViewModel> zone;
        Lazy<ZonenvorwarnartViewModel> zonenvorwarnart;

        public int Id => this.zonenvorwarnung.Id;
        public int ZoneId => this.zonenvorwarnung.ZoneId;
        public int ZonenvorwarnartId => this.zonenvorwarnung.ZonenvorwarnartId;
        public DateTime Timestamp => this.zonenvorwarnung.Timestamp;

        public ZoneViewModel Zone => this.zone.Value;
        public ZonenvorwarnartViewModel Zonenvorwarnart => this.zonenvorwarnart.Value;
        /// <summary>
        /// True for every kind except the one with id 6. If the kind lookup returns null,
        /// ZonenvorwarnartViewModel still yields Id 0, so such a record counts as a warning.
        /// </summary>
        public bool IsWarnung => this.Zonenvorwarnart.Id != 6;

        public ZonenvorwarnungViewModel(Zonenvorwarnung zonenvorwarnung)
        {
            this.zonenvorwarnung = zonenvorwarnung ?? throw new ArgumentNullException("zonenvorwarnung");
            this.InitializeLazyFields();
        }

        void InitializeLazyFields()
        {
            this.zone = new Lazy<ZoneViewModel>(() => {
                                                  using (var zoneRepo = new ZoneRepository())
                                                  {
                                                      // Each warning builds its own ZoneViewModel, so
                                                      // several warnings for one zone hold separate
                                                      // copies.
                                                      return new ZoneViewModel(zoneRepo.GetById(this.ZoneId));
                                                  }
                                              });

            this.zonenvorwarnart = new Lazy<ZonenvorwarnartViewModel>(() => {
                                                               using (var repo = new ZonenvorwarnartRepository())
                                                               {
                                                                   return new ZonenvorwarnartViewModel(repo.GetById(this.ZonenvorwarnartId));
                                                               }
                                                           });
        }
    }
}
