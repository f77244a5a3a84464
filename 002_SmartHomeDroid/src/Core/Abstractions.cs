using System;
using System.Threading.Tasks;
using SmartHome.Core.Models;

// The service interfaces of the other app (SmartHome.Core) that its push-notification service and
// message list use.

namespace SmartHome.Core.Abstractions
{
    /// <summary>A connection to the MQTT broker.</summary>
    public interface IMqttService
    {
        /// <summary>The broker closed the connection or it broke.</summary>
        event EventHandler ConnectionClosed;

        event EventHandler<MqttMessage> MqttMessageReceived;

        bool IsConnected { get; }

        /// <summary>Connects as the user; fails when the broker is out of reach or refuses.</summary>
        Task ConnectAsync(string login, string password, string clientId);

        void Subscribe(string topic, byte qos);

        void Unsubscribe(string topic);

        Task DisconnectAsync();
    }

    /// <summary>Values kept on the device across starts, by key.</summary>
    public interface IDataContainer
    {
        /// <summary>The value stored under the key, or null.</summary>
        string GetValue(string key);

        void AddValue(string key, string value);
    }

    public interface IParserProvider
    {
        /// <summary>The object the JSON describes; invalid JSON throws a JsonException.</summary>
        T FromJson<T>(string json);
    }

    public interface ITlsManager
    {
        /// <summary>The id of the signed-in user.</summary>
        string GetUserId { get; }
    }
}
