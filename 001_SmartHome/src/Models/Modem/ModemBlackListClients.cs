using Newtonsoft.Json;
using System.Collections.Generic;

namespace SmartHome.Models.Modem
{
    /// <summary>
    /// Both lists stay null when their key is absent.
    /// </summary>
    public class ModemBlackListClients
    {
        [JsonProperty("blocked")]
        public List<ModemBlackListClient> Blocked { get; set; }

        [JsonProperty("connected")]
        public List<ModemBlackListClient> Connected { get; set; }
    }
}
