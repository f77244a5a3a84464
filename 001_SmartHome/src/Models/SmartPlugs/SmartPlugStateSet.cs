using Newtonsoft.Json;

namespace SmartHome.Models.SmartPlugs
{
    /// <summary>
    /// Request body that switches a smart plug on or off.
    /// </summary>
    public class SmartPlugStateSet
    {
        [JsonProperty("on")]
        public bool On { get; set; }
    }
}
