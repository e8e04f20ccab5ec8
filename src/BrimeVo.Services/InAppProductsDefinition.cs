/*
 * Builds a fixed catalogue of subscription products from product IDs that a subclass supplies, and
 * maps subscription group IDs to translated titles and details. The base constructor pairs each
 * group ID with its monthly, quarterly and yearly product and stores the pairs, and the query
 * methods read that stored list. Texts come from the LanguageManager resolved through
 * ServiceLocator.Current on each call, so it must be registered before any title or details are
 * requested.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;

namespace BrimeVo.Services
{
    /**
        * @file
        * Abstract list of all available in-app purchase products.
        * ---
        *
        * NOTE: Every app has to create a class that inherits from
        * ``InAppProductsDefinition``. This class should be registered in the
        * ``BridaRel``. Its name is up to you.
        *
        * For the abstract properties, return the respective product ID that
        * you find in iTunes Connect. Translated strings are fetched with
        * ``CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("translationId")``;
        * the translation must exist.
        *
        * @ingroup Backend
        * \brief List of in-app purchase products.
        */
    public abstract class InAppProductsDefinition
    {
        /// <summary>
        /// Filled in the constructor. Subclasses may read or replace it, and the virtual query
        /// methods below read it.
        /// </summary>
        protected List<SubscriptionDefinition> subscriptionDefinitions;

        public abstract string AdditionalVehicle1 { get; }
        public abstract string AdditionalVehicle2 { get; }
        public abstract string AddressSearch { get; }
        public abstract string CalendarFuture { get; }
        /// <summary>
        /// Group IDs are compared with == in TitleForSubscriptionGroup and
        /// DetailsForSubscriptionGroup, so they need to differ. If two were equal, the Camper
        /// branch would win over Bus, and Bus over Truck.
        /// </summary>
        public abstract string CamperSubscriptionGroup { get; }
        public abstract string CamperSubscriptionMonthly { get; }
        public abstract string CamperSubscriptionQuarterly { get; }
        public abstract string CamperSubscriptionYearly { get; }
        public abstract string BusSubscriptionGroup { get; }
        public abstract string BusSubscriptionMonthly { get; }
        public abstract string BusSubscriptionQuarterly { get; }
        public abstract string BusSubscriptionYearly { get; }
        public abstract string TruckSubscriptionGroup { get; }
        public abstract string TruckSubscriptionMonthly { get; }
        public abstract string TruckSubscriptionQuarterly { get; }
        public abstract string TruckSubscriptionYearly { get; }

        /// <summary>
        /// The abstract getters are called here, from the base constructor, before any subclass
        /// constructor body runs. An override must therefore return its value without relying on
        /// fields the subclass assigns in its constructor body, or it yields null.
        /// </summary>
        protected InAppProductsDefinition()
        {
            // Nine entries: three groups, each with a one-month, three-month and one-year
            // DateInterval. For example, the Bus quarterly product maps to BusSubscriptionGroup
            // with Months = 3.
            subscriptionDefinitions = new List<SubscriptionDefinition>
            {            
                new SubscriptionDefinition(CamperSubscriptionGroup, CamperSubscriptionMonthly, new DateInterval { Months = 1 }),
                new SubscriptionDefinition(CamperSubscriptionGroup, CamperSubscriptionQuarterly, new DateInterval { Months = 3 }),
                new SubscriptionDefinition(CamperSubscriptionGroup, CamperSubscriptionYearly, new DateInterval { Years = 1 }),
                new SubscriptionDefinition(BusSubscriptionGroup, BusSubscriptionMonthly, new DateInterval { Months = 1 }),
                new SubscriptionDefinition(BusSubscriptionGroup, BusSubscriptionQuarterly, new DateInterval { Months = 3 }),
                new SubscriptionDefinition(BusSubscriptionGroup, BusSubscriptionYearly, new DateInterval { Years = 1 }),
                new SubscriptionDefinition(TruckSubscriptionGroup, TruckSubscriptionMonthly, new DateInterval { Months = 1 }),
                new SubscriptionDefinition(TruckSubscriptionGroup, TruckSubscriptionQuarterly, new DateInterval { Months = 3 }),
                new SubscriptionDefinition(TruckSubscriptionGroup, TruckSubscriptionYearly, new DateInterval { Years = 1 }),
            };
        }
        /// <summary>
        /// Returns a new list on each call, so callers can add or remove entries without altering
        /// the stored definitions.
        /// </summary>
        public virtual List<SubscriptionDefinition> GetSubscriptionDefinitions()
        {
            return subscriptionDefinitions.ToList();
        }
        /// <summary>
        /// Filters by exact group ID. An ID that matches no definition gives an empty list, not
        /// null.
        /// </summary>
        public virtual List<SubscriptionDefinition> GetSubscriptionDefinitions(string subscriptionGroupId)
        {
            return subscriptionDefinitions.Where(d => d.SubscriptionGroupId == subscriptionGroupId).ToList();
        }

        /// <summary>
        /// Checks the three group IDs in order and returns the translation for the first match. An
        /// ID that matches none returns null, so callers must handle a missing title.
        /// </summary>
        public virtual string TitleForSubscriptionGroup(string subscriptionGroupId)
        {
            if (subscriptionGroupId == CamperSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.camper");
            }
            if (subscriptionGroupId == BusSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.bus");
            }
            if (subscriptionGroupId == TruckSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.truck");
            }
            return null;
        }

        /// <summary>
        /// Uses the same matching as TitleForSubscriptionGroup but looks up the key with a .details
        /// suffix. Unmatched IDs return null.
        /// </summary>
        public virtual string DetailsForSubscriptionGroup(string subscriptionGroupId)
        {
            if (subscriptionGroupId == CamperSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.camper.details");
            }
            if (subscriptionGroupId == BusSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.bus.details");
            }
            if (subscriptionGroupId == TruckSubscriptionGroup)
            {
                return ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.groups.truck.details");
            }
            return null;
        }
    }
}
