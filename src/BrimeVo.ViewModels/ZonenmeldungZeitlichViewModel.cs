/*
 * Wraps a time-bound zone report, exposing its raw foreign ids directly and lazily resolving the
 * zone, badge, vehicle type and zone status behind them through separate repositories. The record
 * itself is required. A PlaketteId or FahrzeugartId of 0 leaves Plakette or Fahrzeugart null
 * without touching the database. Zone and Zonenstatus have no such guard, so an id of 0 there is
 * passed to GetById unchanged.
 */
using System;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class ZonenmeldungZeitlichViewModel
    {
        readonly ZonenmeldungZeitlich zonenmeldung;
        Lazy<ZoneViewModel> zone;
        Lazy<PlaketteViewModel> plakette;
        /// <summary>
        /// Holds the model type itself instead of a view model, so it has no translation handling
        /// of its own.
        /// </summary>
        Lazy<Fahrzeugart> fahrzeugart;
        Lazy<ZonenstatusViewModel> zonenstatus;

        public int Id => this.zonenmeldung.Id;
        public int Typo3Id => this.zonenmeldung.Typo3Id;
        public int ZoneId => this.zonenmeldung.ZoneId;
        public int PlaketteId => this.zonenmeldung.PlaketteId;
        public int ZonenstatusId => this.zonenmeldung.ZonenstatusId;
        public int FahrzeugartId => this.zonenmeldung.FahrzeugartId;
        public bool HebtZonenmeldungAuf => this.zonenmeldung.HebtZonenmeldungAuf;
        public DateTime Timestamp => this.zonenmeldung.Timestamp;

        public ZoneViewModel Zone => this.zone.Value;
        public PlaketteViewModel Plakette => this.plakette.Value;
        public Fahrzeugart Fahrzeugart => this.fahrzeugart.Value;
        /// <summary>
        /// Reading Status on this value throws NotSupportedException for status ids outside 1 to 4.
        /// </summary>
        public ZonenstatusViewModel Zonenstatus => this.zonenstatus.Value;

        public ZonenmeldungZeitlichViewModel(ZonenmeldungZeitlich zonenmeldung)
        {
            this.zonenmeldung = zonenmeldung ?? throw new ArgumentNullException("zonenmeldung");
            this.InitializeLazyFields();
        }

        void InitializeLazyFields()
        {
            this.zone = new Lazy<ZoneViewModel>(() => {
                                  using (var zoneRepo = new ZoneRepository())
                                  {
                                      return new ZoneViewModel(zoneRepo.GetById(this.ZoneId));
                                  }
                              });

            this.plakette = new Lazy<PlaketteViewModel>(() => {
                                          // A zero id is treated as no badge: Plakette is null and
                                          // no repository is opened.
                                          if(this.PlaketteId == 0) {
                                              return null;
                                          }

                                          using (var repo = new PlaketteRepository())
                                          {
                                              return new PlaketteViewModel(repo.GetById(this.PlaketteId));
                                          }
                                      });

            this.fahrzeugart = new Lazy<Fahrzeugart>(() => {
                                            // Same zero-as-none rule as the badge, giving a null
                                            // Fahrzeugart.
                                            if (this.FahrzeugartId == 0)
                                            {
                                                return null;
                                            }

                                            using (var repo = new FahrzeugartRepository())
                                            {
                                                return repo.GetById(this.FahrzeugartId);
                                            }
                                        });

            this.zonenstatus = new Lazy<ZonenstatusViewModel>(() => {
                                                        using (var repo = new ZonenstatusRepository())
                                                        {
                                                            // Whatever GetById returns goes into the
                                                            // constructor, which does not check for null. A
                                                            // missing status record shows up only when Status is
                                                            // read.
                                                            return new ZonenstatusViewModel(repo.GetById(this.ZonenstatusId));
                                                        }
                                                    });
        }
    }
}
