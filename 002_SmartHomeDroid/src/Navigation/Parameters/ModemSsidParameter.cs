namespace SmartHome.Navigation.Parameters
{
    /// <summary>
    /// The clients of one Wi-Fi network, as JSON, for that network's page of the Wi-Fi screen.
    /// </summary>
    public class ModemSsidParameter
    {
        public string SerializedListOfSsidClients { get; set; }
    }
}
