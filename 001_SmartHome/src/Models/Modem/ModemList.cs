/*
 * Holds the modem array under the response's data key. The constructor makes the list empty rather
 * than null when no data key arrives.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    public class ModemList : BaseModel
    {
        public ModemList()
        {
            Modems = new List<Modem>();
        }

        [JsonProperty("data")]
        public List<Modem> Modems { get; set; }
    }
}
