using Newtonsoft.Json;

namespace SmartHome.Models.Base
{
    /// <summary>
    /// Any missing field stays 0 or null.
    /// </summary>
    public class Meta
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        [JsonProperty("code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets the size. This is really the number of result items.
        /// </summary>
        /// <value>The size.</value>
        [JsonProperty("size")]
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }
    }
}
