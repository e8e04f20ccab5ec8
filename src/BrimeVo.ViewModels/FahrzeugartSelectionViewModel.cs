/*
 * Builds the list of vehicle types for a single-choice picker, grouped into sections by category,
 * and decides whether a chosen type may be used. The parameterless constructor loads all types and
 * categories from repositories; the other constructors run it first and then set SelectedItem,
 * either from a vehicle view model or by id. IstFahrzeugartErlaubt resolves its services on each
 * call and answers by app edition: subscription groups in the subscription edition, permissions of
 * the current login in the contract edition. Every other edition throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Models;

namespace BrimeVo.ViewModels
{
    public class FahrzeugartSelectionViewModel : ISingleSelectionSource<FahrzeugartViewModel>
    {
        public string Title => this.languageManager.GetTranslatedString("statusapp.fahrzeugart");

        public string CancelText => this.languageManager.GetTranslatedString("statusapp.abbrechen");

        public string DoneText => this.languageManager.GetTranslatedString("statusapp.fertig");

        public FahrzeugartViewModel SelectedItem { get; set; }

        public IReadOnlyList<Section<FahrzeugartViewModel>> Sections { get; }

        public string FunktionNichtVerfügbarTitle => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.funktion.titel");

        public string FahrzeugartNurMitAbonnement => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.fahrzeugart.abonnement");

        public string FahrzeugartNurInFleet => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.busselkw");

        public string FahrzeugartNichtInVertrag => this.languageManager.GetTranslatedString("statusapp.nichtverfuegbar.funktion.erklaerung");

        public string OkText => this.languageManager.GetTranslatedString("statusapp.ok");

        public string MehrInfoText => this.languageManager.GetTranslatedString("statusapp.menuMehrInfo");

        /// <summary>
        /// Resolved as a field initializer, so it is ready before any constructor body or chained
        /// constructor runs.
        /// </summary>
        private readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

        public FahrzeugartSelectionViewModel()
        {
            using (var repK = new FahrzeugkategorieRepository())
            using (var repF = new FahrzeugartRepository())
            {
                // The query is deferred, so the category lookups and view model creation happen
                // only at ToList below, while both repositories are still open; moving ToList
                // outside the using block would query disposed repositories.
                var sections =
                    from fahrzeugart in repF.GetAll()
                    orderby fahrzeugart.Id == 14 ? 15 : fahrzeugart.Id == 15 ? 14 : fahrzeugart.Id == 199 ? 8.5 : fahrzeugart.Id
                    group new FahrzeugartViewModel(fahrzeugart) by fahrzeugart.KategorieId into groupedFahrzeugarten
                    select new
                    {
                        groupedFahrzeugarten,
                        fahrzeugkategorie = new FahrzeugkategorieViewModel(repK.GetById(groupedFahrzeugarten.Key))
                    }
                    into a
                    select new Section<FahrzeugartViewModel>(a.fahrzeugkategorie.Titel, a.groupedFahrzeugarten.ToList());

                this.Sections = sections.ToList();
            }
        }

        public FahrzeugartSelectionViewModel(FahrzeugViewModel vm)
            : this()
        {
            // Uses the vehicle's own view model instance rather than one taken from Sections.
            this.SelectedItem = vm.Fahrzeugart;
        }

        public FahrzeugartSelectionViewModel(int gewählteFahrzeugartId)
            : this()
        {
            // Searches all sections; no match leaves SelectedItem null, and more than one item
            // with the id makes SingleOrDefault throw.
            this.SelectedItem = this.Sections.SelectMany(s => s.Items).SingleOrDefault(f => f.Id == gewählteFahrzeugartId);
        }

        public FahrzeugartAvailability IstFahrzeugartErlaubt(FahrzeugartViewModel fahrzeugart)
        {
            return this.IstFahrzeugartErlaubt(fahrzeugart.Id);
        }

        public FahrzeugartAvailability IstFahrzeugartErlaubt(int fahrzeugartId)
        {
            var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            var products = ServiceLocator.Current.GetInstance<Services.InAppProductsDefinition>();
            var subscriptionManager = ServiceLocator.Current.GetInstance<Services.SubscriptionManager>();

            // Within each edition the checks run in order and the first matching id list decides;
            // an id in no list is Allowed.
            switch (versionHelper.Edition)
            {
                case AppEdition.FreeWithSubscriptions:
                    // Example: id 11 when the bus subscription group is not subscribed returns
                    // NeedsSubscription, while id 11 with that group subscribed falls through to
                    // Allowed.
                    if (new[] { 9, 10 }.Contains(fahrzeugartId) && !subscriptionManager.IsSubscribed(products.CamperSubscriptionGroup))
                    {
                        return FahrzeugartAvailability.NeedsSubscription;
                    }
                    else if (new[] { 11, 12 }.Contains(fahrzeugartId) && !subscriptionManager.IsSubscribed(products.BusSubscriptionGroup))
                    {
                        return FahrzeugartAvailability.NeedsSubscription;
                    }
                    else if (new[] { 14, 15, 16 }.Contains(fahrzeugartId) && !subscriptionManager.IsSubscribed(products.TruckSubscriptionGroup))
                    {
                        return FahrzeugartAvailability.NeedsSubscription;
                    }
                    else
                    {
                        return FahrzeugartAvailability.Allowed;
                    }

                case AppEdition.ContractsFree:
                    var contractsManager = ServiceLocator.Current.GetInstance<Services.LoginService>();
                    // Without a login every id, even one in no list, is reported as
                    // NeedsDifferentContract.
                    if (contractsManager.CurrentLogin == null)
                    {
                        return FahrzeugartAvailability.NeedsDifferentContract;
                    }

                    if (!contractsManager.CurrentLogin.Value.WohnmobilErlaubt && new[] { 9, 10 }.Contains(fahrzeugartId))
                    {
                        return FahrzeugartAvailability.NeedsDifferentContract;
                    }
                    else if (!contractsManager.CurrentLogin.Value.BusErlaubt && new[] { 11, 12 }.Contains(fahrzeugartId))
                    {
                        return FahrzeugartAvailability.NeedsDifferentContract;
                    }
                    else if (!contractsManager.CurrentLogin.Value.LkwErlaubt && new[] { 13, 15, 14, 16 }.Contains(fahrzeugartId))
                    {
                        return FahrzeugartAvailability.NeedsDifferentContract;
                    }
                    else if (!contractsManager.CurrentLogin.Value.UnmotorisiertErlaubt && new[] { 154, 155, 156, 158, 157 }.Contains(fahrzeugartId))
                    {
                        return FahrzeugartAvailability.NeedsDifferentContract;
                    }
                    else
                    {
                        return FahrzeugartAvailability.Allowed;
                    }

                default:
                    // Editions other than the two handled cannot answer the question, so callers
                    // get NotSupportedException.
                    throw new NotSupportedException();
            }
        }
    }
}
