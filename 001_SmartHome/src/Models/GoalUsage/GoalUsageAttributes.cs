/*
 * A usage goal for one year and month, with electricity and gas values that stay null when absent.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.GoalUsage
{
    public class GoalUsageAttributes
    {
        [JsonProperty("year")]
        public int Year { get; set; }

        [JsonProperty("month")]
        public int Month { get; set; }

        [JsonProperty("electricity")]
        public double? Electricity { get; set; }

        [JsonProperty("gas")]
        public double? Gas { get; set; }
    }
}
