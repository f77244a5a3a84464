/*
 * Base for JSON data items, carrying the "type" and "id" strings that each derived item inherits.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Base
{
    public class BaseModelData
    {
        #region Properties

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        #endregion
    }
}
