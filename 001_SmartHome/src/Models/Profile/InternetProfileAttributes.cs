using System.Collections.Generic;
using Newtonsoft.Json;

namespace SmartHome.Models.Profile
{
    public class InternetProfileAttributes
    {
        #region Properties

        [JsonProperty("isValid")]
        public bool IsValid { get; set; }

        /// <summary>
        /// MAC addresses of the account's modems; each one is queried as a modem id.
        /// </summary>
        [JsonProperty("macAddresses")]
        public List<string> MacAddressList { get; set; }

        #endregion
    }
}
