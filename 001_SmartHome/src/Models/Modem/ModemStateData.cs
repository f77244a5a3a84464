using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    public class ModemStateData : BaseModel
    {
        /// <summary>
        /// Starts empty so callers can enumerate when "data" is absent. Only the first entry is
        /// used.
        /// </summary>
        public ModemStateData()
        {
            ModemState = new List<ModemState>();
        }

        [JsonProperty("data")]
        public List<ModemState> ModemState { get; set; }
    }
}
