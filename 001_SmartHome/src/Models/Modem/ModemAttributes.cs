/*
 * Maps the modem's top-level attributes. Null profile and speed values are skipped when reading
 * and omitted when writing. IsTeaser and MacAddress are JsonIgnore, so only code outside
 * deserialization sets them, and they never appear in output.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Modem
{
    public class ModemAttributes
    {
        // isOnline
        [JsonProperty("isOnline")]
        public bool IsOnline { get; set; }

        // profile
        [JsonProperty("profile", NullValueHandling = NullValueHandling.Ignore)]
        public string Profile { get; set; }

        // speedUp
        [JsonProperty("speedUp", NullValueHandling = NullValueHandling.Ignore)]
        public string SpeedUp { get; set; }

        // speedDown
        [JsonProperty("speedDown", NullValueHandling = NullValueHandling.Ignore)]
        public string SpeedDown { get; set; }

        // isTeaser
        [JsonIgnore]
        public bool IsTeaser { get; set; }

        // macAdress
        [JsonIgnore]
        public string MacAddress { get; set; }
    }
}
