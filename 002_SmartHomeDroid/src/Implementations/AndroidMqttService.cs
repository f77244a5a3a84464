/*
 * Connects to an MQTT broker through an M2Mqtt client and passes on the client's callbacks as this
 * service's own events. ConnectAsync builds and connects a new client on a worker thread, and it
 * stores that client only once the broker accepts the connection. Subscribe and Unsubscribe act on
 * the stored client, so a connect must have succeeded before they are called. Each received
 * payload is decoded as UTF-8 text and raised as an MqttMessage, and a dropped connection is
 * raised as ConnectionClosed.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform.Logging;
using SmartHome.Core.Abstractions;
using SmartHome.Core.Models;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace SmartHome.Droid.Implementations
{
    /// <summary>
    /// The MQTT connection of the push-notification service, through an M2Mqtt client. The broker
    /// is given by the setting SMARTHOME_MQTT (tcp://host:port, or ssl://host:port for TLS);
    /// without it, tcp://127.0.0.1:1883.
    /// </summary>
    public class AndroidMqttService : IMqttService
    {
        /// <summary>The environment variable naming the broker, e.g. tcp://127.0.0.1:1883.</summary>
        public const string BrokerSetting = "SMARTHOME_MQTT";

        private const string DefaultBroker = "tcp://127.0.0.1:1883";

        private readonly IMvxLog _log;
        private MqttClient _client;

        public AndroidMqttService(IMvxLog log)
        {
            _log = log;
        }

        public event EventHandler ConnectionClosed;

        public event EventHandler<MqttMessage> MqttMessageReceived;

        public bool IsConnected => _client?.IsConnected == true;

        /// <summary>Connects a new client unless one is connected; runs off the caller's thread.</summary>
        public Task ConnectAsync(string login, string password, string clientId)
        {
            return Task.Run(() =>
            {
                // A live client is reused, so repeated calls open only one connection. A stored
                // client that has dropped is replaced.
                if (IsConnected)
                    return;

                var broker = new Uri(Environment.GetEnvironmentVariable(BrokerSetting) ?? DefaultBroker);
                var secure = broker.Scheme == "ssl";
                var port = broker.Port > 0 ? broker.Port : secure ? 8883 : 1883;
                _log.Trace("AndroidMqttService", $"connecting to {broker.Host}:{port} as {login}");

                var client = new MqttClient(broker.Host, port, secure, null, null, secure ? MqttSslProtocols.TLSv1_2 : MqttSslProtocols.None);
                client.MqttMsgPublishReceived += OnPublishReceived;
                client.ConnectionClosed += OnConnectionClosed;

                // A refusal throws inside the task, so the returned task faults and _client keeps
                // whatever value it had before.
                var code = client.Connect(clientId, login, password);
                if (code != MqttMsgConnack.CONN_ACCEPTED)
                    throw new MqttConnectionException($"The broker refused the connection (code {code})", null);

                _client = client;
            });
        }

        public void Subscribe(string topic, byte qos)
        {
            _client.Subscribe(new[] { topic }, new[] { qos });
        }

        public void Unsubscribe(string topic)
        {
            _client.Unsubscribe(new[] { topic });
        }

        public Task DisconnectAsync()
        {
            // The field is read before Task.Run so that the client present at the time of the call
            // is the one disconnected. With no client the call does nothing.
            var client = _client;
            return Task.Run(() => client?.Disconnect());
        }

        private void OnPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            MqttMessageReceived?.Invoke(this, new MqttMessage { Topic = e.Topic, Message = Encoding.UTF8.GetString(e.Message) });
        }

        private void OnConnectionClosed(object sender, EventArgs e)
        {
            ConnectionClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
