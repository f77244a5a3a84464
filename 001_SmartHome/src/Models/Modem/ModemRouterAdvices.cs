/*
 * Holds router-level advice categories and the Wi-Fi capability flag that Modem.IsWifiCapable
 * reads. The constructor starts the category list empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SmartHome.Models.Modem
{
    public class ModemRouterAdvices
    {
        public ModemRouterAdvices()
        {
            RouterAdviceCategories = new List<ModemAdviceCategory>();
        }

        [JsonProperty("wifiCapable")]
        public bool WifiCapable { get; set; }

        [JsonProperty("adviceCategories")]
        public List<ModemAdviceCategory> RouterAdviceCategories { get; set; }
    }
}
