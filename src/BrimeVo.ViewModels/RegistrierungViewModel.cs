/*
 * Wraps a Registrierung record, given directly or loaded by id, and lazily resolves its country
 * and translated title, plus a shop view model that needs no data. Both constructors finish with
 * the same ResetTranslation and InitializeLazyFields calls, so the lazy fields behave the same
 * whichever one built the instance.
 */
using System;
using System.Diagnostics;
using BrimeVo.Data;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    [DebuggerDisplay("Registrierung {Id}: {Titel} ({Land.TitelLocal})")]
    public class RegistrierungViewModel
    {
        readonly Registrierung registrierung;
        Lazy<RegistrierungTranslation> translation;

        Lazy<LandViewModel> land;
        Lazy<ShopViewModel> shop;

        public int Id => this.registrierung.Id;
        public int LandId => this.registrierung.LandId;
        public LandViewModel Land => this.land.Value;
        public ShopViewModel Shop => this.shop.Value;
        public string Titel => this.translation.Value?.Titel;

        public RegistrierungViewModel(Registrierung registrierung)
        {
            this.registrierung = registrierung ?? throw new ArgumentNullException("registrierung");
            this.ResetTranslation();
            this.InitializeLazyFields();
        }

        public RegistrierungViewModel(int registrierungId)
        {
            using (var repo = new RegistrierungRepository())
            {
                // An unknown id throws ArgumentException. The two setup calls run inside the using
                // block but only create Lazy wrappers that open their own repositories, so this
                // repository does nothing after the record is read.
                this.registrierung = repo.GetById(registrierungId) ?? throw new ArgumentException("registrierungId");
                this.ResetTranslation();
                this.InitializeLazyFields();
            }
        }

        void InitializeLazyFields()
        {
            this.land = new Lazy<LandViewModel>(() => {
                // A LandId of 0 is treated as no country, so Land is null and ToString prints
                // "n/a" in place of the local name.
                if(this.LandId == 0){
                    return null;
                }

                using (var landRepo = new LandRepository())
                {
                    return new LandViewModel(landRepo.GetById(this.LandId));
                }
            });

            this.shop = new Lazy<ShopViewModel>(() => new ShopViewModel());
        }

        public void ResetTranslation()
        {
            this.translation = new Lazy<RegistrierungTranslation>(() =>
            {
                using (var repo = new RegistrierungTranslationRepository())
                {
                    return repo.GetByRegistrierungAndCurrentLanguage(this.registrierung);
                }
            });
        }

        public override string ToString()
        {
            return $"Registrierung {this.Id}: {this.Titel} ({this.Land?.TitelLocal ?? "n/a"})";
        }
    }
}
