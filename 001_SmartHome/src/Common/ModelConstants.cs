/*
 * String keys. EnergyType and RssFeedMonth are dotted; the producer and consumer flags are not.
 */
namespace SmartHome.Common
{
    public static class ModelConstants
    {
        public const string
            EnergyType = "Model.EnergyType",
            IsProducer = "IsProducer",
            IsConsumer = "IsConsumer",
            RssFeedMonth = "RssFeed.Month";
    }
}
