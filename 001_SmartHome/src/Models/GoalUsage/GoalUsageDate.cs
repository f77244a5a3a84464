using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.GoalUsage
{
    /// <summary>
    /// The goal for one month; Id and Type come from BaseModelData.
    /// </summary>
    public class GoalUsageDate : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public GoalUsageAttributes Attributes { get; set; }

        #endregion
    }
}
