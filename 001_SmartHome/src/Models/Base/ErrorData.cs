using Newtonsoft.Json;

namespace SmartHome.Models.Base
{
    /// <summary>
    /// Holds the same three fields that EsbException takes.
    /// </summary>
    public class ErrorData
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        [JsonProperty("code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the detail.
        /// </summary>
        /// <value>The detail.</value>
        [JsonProperty("detail")]
        public string Detail { get; set; }
    }
}
