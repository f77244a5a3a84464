using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.GoalUsage
{
    /// <summary>
    /// The usage goals, one entry per month. Data starts empty, so a response without "data"
    /// still gives a usable list.
    /// </summary>
    public class GoalUsage : BaseModel
    {
        #region Constructors

        public GoalUsage()
        {
            Data = new List<GoalUsageDate>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<GoalUsageDate> Data { get; set; }

        #endregion
    }
}
