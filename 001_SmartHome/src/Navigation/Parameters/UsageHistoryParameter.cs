namespace SmartHome.Navigation.Parameters
{
    public class UsageHistoryParameter
    {
        public string SerializedDevice { get; set; }
        public bool IsGroupOfDevices { get; set; }
        /// <summary>
        /// The ids of the grouped devices as a JSON list.
        /// </summary>
        public string GroupedDeviceIdsAsString { get; set; }
    }
}
