/*
 * Describes one SSID with its settings, advice categories and clients, which Modem's Wi-Fi counts
 * sum over.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SmartHome.Models.Modem
{
    public class ModemSsid
    {
        // name
        [JsonProperty("name")]
        public string Name { get; set; }

        // securityType
        [JsonProperty("security")]
        public string SecurityType { get; set; }

        // status
        [JsonProperty("status")]
        public string Status { get; set; }

        // isHidden
        [JsonProperty("isHidden")]
        public bool IsHidden { get; set; }

        // accessMode
        [JsonProperty("accessMode")]
        public string AccessMode { get; set; }

        // Advice pro jednotlivÈ ssid
        [JsonProperty("adviceCategories")]
        public List<ModemAdviceCategory> SsidsAdviceCategories { get; set; }

        /// <summary>
        /// No constructor initializes this list or the advice categories, so either stays null when
        /// missing from JSON. The Modem counters and GetClientsForSsid skip such nulls.
        /// </summary>
        [JsonProperty("clients")]
        public List<ModemSsidClient> Clients { get; set; }
    }
}
