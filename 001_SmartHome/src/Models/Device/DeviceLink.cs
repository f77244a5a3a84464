/*
 * Maps a device's JSON "self" link to the Link string.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Device
{
    public class DeviceLink
    {
        [JsonProperty("self")]
        public string Link { get; set; }
    }
}
