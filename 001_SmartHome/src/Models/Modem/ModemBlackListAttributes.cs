using Newtonsoft.Json;

namespace SmartHome.Models.Modem
{
    /// <summary>
    /// "on" absent in the JSON leaves On false, meaning blocking is inactive.
    /// </summary>
    public class ModemBlackListAttributes
    {
        [JsonProperty("on")]
        public bool On { get; set; }

        [JsonProperty("clients")]
        public ModemBlackListClients Clients { get; set; }
    }
}
