// Stand-in for the M2Mqtt MQTT client (uPLibrary.Networking.M2Mqtt): a client that connects to a
// broker, subscribes to topics and raises an event for each message published to them, in the
// shape the app's MQTT service calls (blocking calls, byte QoS levels, CONNACK return codes).
//
// Design: this project is built for netstandard2.0 and for net10.0. The app (netstandard2.0)
// compiles against the first; a program on net10.0 that references the app (the phone program in
// stubs/AndroidHost, the tests) gets the second through the transitive project reference, and its
// client hands each call on to MQTTnet (a served package, net8.0+ only). The netstandard2.0 build
// has the same members but no transport: its Connect fails as a broker out of reach does.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;
#if NET
using System.Buffers;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
#endif

namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        None,
        TLSv1_2 = 4
    }

    public partial class MqttClient
    {
        private readonly string _host;
        private readonly int _port;
        private readonly bool _secure;

        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);

        public delegate void ConnectionClosedEventHandler(object sender, EventArgs e);

        /// <summary>A client for the broker at host:port, over TLS when secure.</summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            _host = brokerHostName;
            _port = brokerPort;
            _secure = secure;
#if NET
            _client.ApplicationMessageReceivedAsync += e =>
            {
                var message = e.ApplicationMessage;
                MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(message.Topic, message.Payload.ToArray()));
                return Task.CompletedTask;
            };
            _client.DisconnectedAsync += e =>
            {
                if (e.ClientWasConnected)
                    ConnectionClosed?.Invoke(this, EventArgs.Empty);
                return Task.CompletedTask;
            };
#endif
        }

        /// <summary>A message arrived on a subscribed topic (raised on the client's own thread).</summary>
        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;

        /// <summary>The connection to the broker was closed, by either side.</summary>
        public event ConnectionClosedEventHandler ConnectionClosed;

#if NET
        private readonly IMqttClient _client = new MqttClientFactory().CreateMqttClient();

        public bool IsConnected => _client.IsConnected;

        /// <summary>
        /// Connects with a clean session (MQTT 3.1.1) and returns the broker's CONNACK code
        /// (MqttMsgConnack.CONN_ACCEPTED when accepted); a broker out of reach throws.
        /// </summary>
        public byte Connect(string clientId, string username, string password)
        {
            var options = new MqttClientOptionsBuilder()
                .WithTcpServer(_host, _port)
                .WithClientId(clientId)
                .WithCredentials(username, password)
                .WithCleanSession(true)
                .WithProtocolVersion(MqttProtocolVersion.V311)
                .WithTlsOptions(tls => tls.UseTls(_secure))
                .Build();
            MqttClientConnectResult result;
            try
            {
                result = Wait(() => _client.ConnectAsync(options));
            }
            catch (Exception e)
            {
                throw new MqttConnectionException("Exception connecting to the broker", e);
            }
            switch (result.ResultCode)
            {
                case MqttClientConnectResultCode.Success: return MqttMsgConnack.CONN_ACCEPTED;
                case MqttClientConnectResultCode.UnsupportedProtocolVersion: return 0x01;
                case MqttClientConnectResultCode.ClientIdentifierNotValid: return 0x02;
                case MqttClientConnectResultCode.BadUserNameOrPassword: return 0x04;
                case MqttClientConnectResultCode.NotAuthorized: return 0x05;
                default: return 0x03;
            }
        }

        /// <summary>Subscribes to the topics, each with its QoS level; returns the message id.</summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var options = new MqttClientSubscribeOptionsBuilder();
            for (var i = 0; i < topics.Length; i++)
                options.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            return Send(() => Wait(() => _client.SubscribeAsync(options.Build())).PacketIdentifier);
        }

        public ushort Unsubscribe(string[] topics)
        {
            var options = new MqttClientUnsubscribeOptionsBuilder();
            foreach (var topic in topics)
                options.WithTopicFilter(topic);
            return Send(() => Wait(() => _client.UnsubscribeAsync(options.Build())).PacketIdentifier);
        }

        public void Disconnect() => Wait(async () =>
        {
            await _client.DisconnectAsync().ConfigureAwait(false);
            return 0;
        });

        /// <summary>Runs the call off the caller's thread (which may be a UI thread) and waits for it.</summary>
        private static T Wait<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();

        private static ushort Send(Func<ushort> call)
        {
            try
            {
                return call();
            }
            catch (Exception e) when (!(e is MqttCommunicationException))
            {
                throw new MqttCommunicationException(e);
            }
        }
#else
        public bool IsConnected => false;

        public byte Connect(string clientId, string username, string password) =>
            throw new MqttConnectionException("Exception connecting to the broker", new PlatformNotSupportedException("The netstandard2.0 build of the M2Mqtt stand-in has no network transport; run on net10.0."));

        public ushort Subscribe(string[] topics, byte[] qosLevels) => throw new MqttCommunicationException(null);

        public ushort Unsubscribe(string[] topics) => throw new MqttCommunicationException(null);

        public void Disconnect()
        {
        }
#endif
    }
}

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public partial class MqttMsgBase
    {
        public const byte QOS_LEVEL_EXACTLY_ONCE = 0x02;
    }

    public partial class MqttMsgConnack : MqttMsgBase
    {
        public const byte CONN_ACCEPTED = 0x00;
    }

    public partial class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message)
        {
            Topic = topic;
            Message = message;
        }

        public string Topic { get; }
        public byte[] Message { get; }
    }
}

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    public partial class MqttConnectionException : Exception
    {
        public MqttConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public partial class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(Exception e) : base(e?.Message ?? "The broker could not be reached", e)
        {
        }
    }
}
