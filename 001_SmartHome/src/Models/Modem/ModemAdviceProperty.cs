/*
 * Carries one key/value pair of an advice as untyped objects, so any JSON value type can
 * deserialize into it.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Modem
{
    public class ModemAdviceProperty
    {
        [JsonProperty("key")]
        public object Key { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }
    }
}
