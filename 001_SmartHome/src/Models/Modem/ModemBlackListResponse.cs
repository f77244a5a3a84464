using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    /// <summary>
    /// Answer to a black-list change; any non-empty success string counts as success.
    /// </summary>
    public class ModemBlackListResponse : BaseModel
    {
        [JsonProperty("data")]
        public ModemBlackListResponseData Data { get; set; }
    }
}
