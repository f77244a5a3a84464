/*
 * Holds one advice as a code, an optional client name and a property list. The constructor starts
 * Properties empty, so it is null only if the JSON supplies null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SmartHome.Models.Modem
{
    public class ModemAdvice
    {
        public ModemAdvice()
        {
            Properties = new List<ModemAdviceProperty>();
        }

        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("properties")]
        public List<ModemAdviceProperty> Properties { get; set; }
    }
}
