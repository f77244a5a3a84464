/*
 * Wraps a flat SSID list and offers two lookups by name. Ssids starts empty, and both members
 * assume it is not null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace SmartHome.Models.Modem
{
    public class ModemSsidsList
    {
        public List<ModemSsid> Ssids { get; set; }

        public ModemSsidsList()
        {
            Ssids = new List<ModemSsid>();
        }

        /// <summary>
        /// Example: names b, a, b give a, b, ordered by the default string comparer.
        /// </summary>
        public List<string> DistinctSsids
        {
            get
            {
                // Remove duplicates + order by name alphabetically
                return Ssids.Select(ssid => ssid.Name).Distinct().OrderBy(s=>s).ToList();
            }
        }

        /// <summary>
        /// Matches names exactly and merges the clients of every SSID sharing that name, treating a
        /// null client list as empty. An unknown name yields an empty list.
        /// </summary>
        public List<ModemSsidClient> GetClientsForSsid(string ssidName)
        {
            return Ssids.Where(ssid => ssid.Name == ssidName)
                .SelectMany(ssid => ssid.Clients ?? new List<ModemSsidClient>()).ToList() ?? new List<ModemSsidClient>();
        }
    }
}
