using System;
using Newtonsoft.Json;
using SmartHome.Core.Common.Enums;

// The models and enums of the other app (SmartHome.Core) that its controls, template selectors and
// push-notification service use.

namespace SmartHome.Core.Common.Enums
{
    /// <summary>The kind of device a push notification is about; Undefined is not notified.</summary>
    public enum NotifyType
    {
        Undefined = 0,
        Fan,
        Switch,
        Boiler
    }

    /// <summary>The kind of a home-screen widget; its number is the widget row's view type.</summary>
    public enum WidgetType
    {
        Undefined = 0,
        Electro,
        Meteo,
        Sensor,
        Boiler
    }
}

namespace SmartHome.Core.Models
{
    /// <summary>The commands a popup-menu list offers for its rows.</summary>
    public class CommandListModel
    {
    }

    /// <summary>A message received on an MQTT topic, its payload as text.</summary>
    public class MqttMessage : EventArgs
    {
        public string Topic { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A chat message; sender and receiver are user ids.</summary>
    public class MessageModel
    {
        public string SenderId { get; set; }
        public string ReceiverId { get; set; }
    }

    public class WidgetElectroModel
    {
    }

    public class WidgetDeviceSensorModel
    {
    }

    public class WidgetMeteoModel
    {
    }

    public class WidgetBoilerModel
    {
    }
}

namespace SmartHome.Core.Models.Json
{
    /// <summary>
    /// A push notification as the broker delivers it, e.g.
    /// {"device_name": "Wasmachine", "code_name": "Klaar", "code_event": "switch"}:
    /// the device, the text of what happened, and the kind of device that raised it.
    /// </summary>
    public class PushNotificationJsonModel
    {
        [JsonProperty("device_name")]
        public string DeviceName { get; set; }

        [JsonProperty("code_name")]
        public string CodeName { get; set; }

        [JsonProperty("code_event")]
        public string CodeEvent { get; set; }

        /// <summary>The kind named by the code event (fan, switch or boiler); any other is Undefined.</summary>
        public NotifyType GetNotifyType()
        {
            return Enum.TryParse(CodeEvent, true, out NotifyType type) && Enum.IsDefined(typeof(NotifyType), type)
                ? type
                : NotifyType.Undefined;
        }
    }
}
