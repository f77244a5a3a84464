/*
 * Wraps one modem record: deserialized attributes plus two JsonIgnore slots, ModemState and
 * ModemBlacklistState, which code sets after deserialization and which never go to or from JSON.
 * Every computed property reads through null-conditional chains and falls back to 0 or false, so
 * each can be read before ModemState is assigned. Wi-Fi figures come from the SSID list in the
 * state; router figures come from its router advices.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;
using System.Linq;

namespace SmartHome.Models.Modem
{
    public class Modem : BaseModelData
    {
        [JsonProperty("attributes")]
        public ModemAttributes Attributes { get; set; }

        [JsonIgnore]
        public ModemBlackList ModemBlacklistState { get; set; }

        [JsonIgnore]
        public ModemState ModemState { get; set; }

        [JsonIgnore]
        public int AmountOfActiveWifiClients
        {
            get
            {
                return ModemState?.Attributes?.Ssids?
                    .Where(ssid => ssid.Clients != null)
                    .Sum(s => s.Clients.Count(c => c.IsActive)) ?? 0;
            }
        }

        [JsonIgnore]
        public int TotalAmountOfAdvices
        {
            get
            {
                return ModemState?.Attributes?.RouterAndClientAdvicesPerCategory?.Count(ac => ac.HasAdvices) ?? 0;
            }
        }

        [JsonIgnore]
        public int AmountOfRouterAdvices
        {
            get
            {
                return ModemState?.Attributes?.RouterAdvices?.RouterAdviceCategories?
                    .Where(cat => cat.Advices != null)
                    .Sum(c => c.Advices.Count) ?? 0;
            }
        }

        [JsonIgnore]
        public int AmountOfDistinctWifiAdvices
        {
            get
            {
                // An advice code reported by several SSIDs or categories counts once.
                return ModemState?.Attributes?.Ssids?
                    .Where(ssid => ssid.SsidsAdviceCategories != null)
                    .SelectMany(ssid => ssid.SsidsAdviceCategories.Where(cat => cat.Advices != null).SelectMany(c => c.Advices))
                    .Select(advice => advice.Code).Distinct().Count() ?? 0;
            }
        }

        [JsonIgnore]
        public int AmountOfWifiAdvices
        {
            get
            {
                return ModemState?.Attributes?.Ssids?
                    .Where(ssid => ssid.SsidsAdviceCategories != null)
                    .Sum(ssid => ssid.SsidsAdviceCategories.Where(cat => cat.Advices != null).Sum(c => c.Advices.Count)) ?? 0;
            }
        }

        [JsonIgnore]
        public int AmountOfAccessPoints
        {
            get
            {
                return ModemState?.Attributes?.Ssids?.Count ?? 0;
            }
        }

        [JsonIgnore]
        public bool IsOnline
        {
            get { return Attributes?.IsOnline ?? false; }
        }

        [JsonIgnore]
        public bool IsWifiAvailable
        {
            get
            {
                if (!IsOnline)
                    return false;

                return AmountOfAccessPoints > 0;
            }
        }

        [JsonIgnore]
        public bool IsWifiCapable
        {
            get { return ModemState?.Attributes?.RouterAdvices?.WifiCapable ?? false; }
        }
    }
}
