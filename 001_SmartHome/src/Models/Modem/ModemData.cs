/*
 * Modem answer: the single Modem object sits under "data".
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    public class ModemData : BaseModel
    {
        [JsonProperty("data")]
        public Modem Modem { get; set; }
    }
}
