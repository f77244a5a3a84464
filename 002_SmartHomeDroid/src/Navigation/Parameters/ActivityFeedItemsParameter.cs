namespace SmartHome.Navigation.Parameters
{
    /// <summary>
    /// The news items of one month, as JSON, for that month's page of the news screen.
    /// </summary>
    public class ActivityFeedItemsParameter
    {
        public string SerializedListOfActivityFeedItems { get; set; }
    }
}
