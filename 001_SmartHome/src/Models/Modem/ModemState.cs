/*
 * One entry of ModemStateData; its attributes yield RouterAndClientAdvicesPerCategory.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    public class ModemState : BaseModelData
    {
        [JsonProperty("attributes")]
        public ModemStateAttributes Attributes { get; set; }
    }
}
