using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace SmartHome.Models.Modem
{
    /// <summary>
    /// Ssids stays null when "ssids" is absent; readers treat null as "no data".
    /// </summary>
    public class ModemStateAttributes
    {
        [JsonProperty("ssids")]
        public List<ModemSsid> Ssids { get; set; }

        [JsonProperty("router")]
        public ModemRouterAdvices RouterAdvices { get; set; }

        /// <summary>
        /// The router's advice categories followed by every client's, with categories of the same
        /// Category merged into one (in order of first appearance) whose Advices are the
        /// concatenation of theirs. New category objects are built, so the sources stay unchanged.
        /// Never null.
        /// </summary>
        [JsonIgnore]
        public List<ModemAdviceCategory> RouterAndClientAdvicesPerCategory
        {
            get
            {
                var routerCategories = RouterAdvices?.RouterAdviceCategories ?? Enumerable.Empty<ModemAdviceCategory>();

                var clientCategories = (Ssids ?? Enumerable.Empty<ModemSsid>())
                    .Where(ssid => ssid?.Clients != null)
                    .SelectMany(ssid => ssid.Clients)
                    .Where(client => client?.ClientAdviceCategories != null)
                    .SelectMany(client => client.ClientAdviceCategories);

                return routerCategories
                    .Concat(clientCategories)
                    .Where(category => category != null)
                    .GroupBy(category => category.Category)
                    .Select(group =>
                    {
                        var first = group.First();

                        return new ModemAdviceCategory
                        {
                            Category = first.Category,
                            CategoryGroup = first.CategoryGroup,
                            AdviceCategoryType = first.AdviceCategoryType,
                            Advices = group
                                .Where(category => category.Advices != null)
                                .SelectMany(category => category.Advices)
                                .ToList()
                        };
                    })
                    .ToList();
            }
        }
    }
}
