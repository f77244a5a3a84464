/*
 * Describes one connected client, with speeds and signal kept as raw strings. IsActive decides
 * whether Modem counts the client as active. Modem's advice counts read SSID and router
 * categories, not ClientAdviceCategories, which stays null when absent from JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SmartHome.Models.Modem
{
    public class ModemSsidClient
    {
        // name
        [JsonProperty("name")]
        public string Name { get; set; }

        // macAdress
        [JsonProperty("macAddress")]
        public string MacAddress { get; set; }

        // ipAdress
        [JsonProperty("ipAddress")]
        public string IpAddress { get; set; }

        // downSpeed
        [JsonProperty("downSpeed")]
        public string DownSpeed { get; set; }

        // upSpeed
        [JsonProperty("upSpeed")]
        public string UpSpeed { get; set; }

        // signal
        [JsonProperty("signal")]
        public string Signal { get; set; }

        // isActive
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        // Advice categories
        [JsonProperty("adviceCategories")]
        public List<ModemAdviceCategory> ClientAdviceCategories { get; set; }
    }
}
