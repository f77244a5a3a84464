/*
 * The "data" object of a black-list change answer, wrapped by ModemBlackListResponse; each
 * property maps directly to its JSON key.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Modem
{
    public class ModemBlackListResponseData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("attributes")]
        public ModemBlackListResponseAttributes Attributes { get; set; }
    }
}
