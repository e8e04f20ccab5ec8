namespace BrimeVo.Services
{
    /**
     * A subscription product (tier) and the feature bundle (group) it gives access to.
     */
    public class SubscriptionDefinition
    {
        /// <summary>
        /// Several products may share one group; the subscription check works per group.
        /// </summary>
        public string SubscriptionGroupId { get; }
        public string ProductId { get; }
        public DateInterval Duration { get; }

        public SubscriptionDefinition(string subscriptionGroupId, string productId, DateInterval duration)
        {
            SubscriptionGroupId = subscriptionGroupId;
            ProductId = productId;
            Duration = duration;
        }
    }

    /**
     * The period a subscription runs for.
     */
    public class DateInterval
    {
        /// <summary>
        /// Months and Years add up; e.g. Months 6 and Years 0 is half a year.
        /// </summary>
        public int Months { get; set; }
        public int Years { get; set; }
    }
}
