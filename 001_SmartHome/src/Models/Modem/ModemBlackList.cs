/*
 * Defines the blacklist payload, a data wrapper holding a type, an id and attributes, plus a
 * client entry, a response with a success string and an on/off state.
 */
using System;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Modem
{
    public class ModemBlackList : BaseModel
    {
        [JsonProperty("data")]
        public ModemBlackListData Data { get; set; }


    }


    public class ModemBlackListClient
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("macAddress")]
        public string MacAddress { get; set; }

        /// <summary>
        /// Because nulls are ignored, a JSON null leaves this bool at false instead of failing to
        /// convert to bool.
        /// </summary>
        [JsonProperty("isConnectedToModem", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsConnected { get; set; }
    }

    public class ModemBlackListResponseAttributes
    {
        [JsonProperty("success")]
        public string Success { get; set; }
    }

    public class ModemBlackListData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("attributes")]
        public ModemBlackListAttributes Attributes { get; set; }
    }

    public class ModemBlackListState
    {
        /// <summary>
        /// On is a plain bool, so it stays false when the key is absent.
        /// </summary>
        [JsonProperty("on")]
        public bool On { get; set; }
    }

}
