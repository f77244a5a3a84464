/*
 * Profile answer: the single Profile object sits under "data".
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Profile
{
    public class ProfileData : BaseModel
    {
        [JsonProperty("data")]
        public Profile Profile { get; set; }
    }
}
