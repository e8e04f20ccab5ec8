/*
 * Supplies the Google Play product ids used by the shared product definitions. There are four
 * single product ids, and for campers, buses and trucks there is a subscription group id plus
 * monthly, quarterly and yearly product ids.
 */
using BrimeVo.Services;

namespace BrimeVo.Droid.Services
{
    public class AndroidInAppProductsDefinition : InAppProductsDefinition
    {
        #region Properties

        /// <summary>
        /// Each getter returns a fixed literal, so an id is the same on every call and in every
        /// instance.
        /// </summary>
        public override string AdditionalVehicle1 { get => "additional_vehicle_001"; }

        public override string AdditionalVehicle2 { get => "additional_vehicle_002"; }

        public override string AddressSearch { get => "address_search_001"; }

        public override string CalendarFuture { get => "calendar_future_001"; }
        
        /// <summary>
        /// A group id is the vehicle name plus "_subscription". Each tier id appends "_monthly",
        /// "_quarterly" or "_yearly" to it; for example, "bus_subscription" gives
        /// "bus_subscription_yearly".
        /// </summary>
        public override string CamperSubscriptionGroup { get => "camper_subscription"; }

        public override string CamperSubscriptionMonthly { get => "camper_subscription_monthly"; }

        public override string CamperSubscriptionQuarterly { get => "camper_subscription_quarterly"; }

        public override string CamperSubscriptionYearly { get => "camper_subscription_yearly"; }
        
        public override string BusSubscriptionGroup { get => "bus_subscription"; }

        public override string BusSubscriptionMonthly { get => "bus_subscription_monthly"; }

        public override string BusSubscriptionQuarterly { get => "bus_subscription_quarterly"; }

        public override string BusSubscriptionYearly { get => "bus_subscription_yearly"; }
        
        public override string TruckSubscriptionGroup { get => "truck_subscription"; }

        public override string TruckSubscriptionMonthly { get => "truck_subscription_monthly"; }

        public override string TruckSubscriptionQuarterly { get => "truck_subscription_quarterly"; }

        public override string TruckSubscriptionYearly { get => "truck_subscription_yearly"; }

        #endregion
    }
}
