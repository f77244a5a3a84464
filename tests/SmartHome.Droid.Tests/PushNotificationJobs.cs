using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using SmartHome.Droid.Implementations;
using Xunit;

namespace SmartHome.Droid.Tests
{
    /// <summary>
    /// The push-notification job: with a login stored on the phone, the boot broadcast starts the
    /// app's notification service, which signs in to the MQTT broker (MQTTnet's server, on a free
    /// loopback port given to the app through SMARTHOME_MQTT) and subscribes to the user's push
    /// topic; each message published there shows as a notification.
    /// </summary>
    public class PushNotificationJobs
    {
        private const string Topic = "/users/jansen/in/push_notifications/";

        private static readonly Lazy<MqttServer> Broker = new Lazy<MqttServer>(StartBrokerAndBoot);

        /// <summary>
        /// Once per run, like one phone: the broker (which takes only jansen's login), a login
        /// stored as the app stores it, then the boot; returns once the service has subscribed.
        /// </summary>
        private static MqttServer StartBrokerAndBoot()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var options = new MqttServerOptionsBuilder().WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(port).Build();
            var server = new MqttServerFactory().CreateMqttServer(options);
            var subscribed = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            var refused = new SemaphoreSlim(0);
            server.ValidatingConnectionAsync += e =>
            {
                e.ReasonCode = e.UserName == "jansen" && e.Password == "welkom01" ? MqttConnectReasonCode.Success : MqttConnectReasonCode.BadUserNameOrPassword;
                if (e.ReasonCode != MqttConnectReasonCode.Success)
                    refused.Release();
                return Task.CompletedTask;
            };
            server.ClientSubscribedTopicAsync += e =>
            {
                subscribed.TrySetResult(e.TopicFilter.Topic);
                return Task.CompletedTask;
            };
            server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable(AndroidMqttService.BrokerSetting, "tcp://127.0.0.1:" + port);

            _ = Phone.BootScreen;
            // Booted with a wrong password, then none (signed out), then the right one: the service
            // retries on its timer from the failed first connect on, and connects once it can.
            var stored = new AndroidDataContainer(Application.Context);
            stored.AddValue("LoginKey", "jansen");
            stored.AddValue("PasswordKey", "fout");
            Device.Boot();
            Assert.True(refused.Wait(TimeSpan.FromSeconds(30)) && refused.Wait(TimeSpan.FromSeconds(10)), "the notification service did not retry");
            stored.AddValue("PasswordKey", "");
            Thread.Sleep(3500);
            stored.AddValue("PasswordKey", "welkom01");

            Assert.True(subscribed.Task.Wait(TimeSpan.FromSeconds(30)), "the notification service did not subscribe");
            Assert.Equal(Topic + "#", subscribed.Task.Result);
            return server;
        }

        private static void Publish(string subtopic, string payload)
        {
            var message = new MqttApplicationMessageBuilder().WithTopic(Topic + subtopic).WithPayload(payload)
                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.ExactlyOnce).Build();
            Broker.Value.InjectApplicationMessage(new InjectedMqttApplicationMessage(message) { SenderClientId = "server" }).GetAwaiter().GetResult();
        }

        /// <summary>The screen once it shows the text, or the last screen after 15 s.</summary>
        private static string ScreenShowing(string text)
        {
            var end = DateTime.Now.AddSeconds(15);
            var screen = Phone.Screen();
            while (!screen.Contains(text) && DateTime.Now < end)
            {
                Thread.Sleep(100);
                screen = Phone.Screen();
            }
            return screen;
        }

        private static List<Notification> Notifications() => Device.Run(() => Device.Notifications.ToList());

        [Fact]
        public void PushMessage_ShowsANotificationWithTheDeviceAndWhatHappened()
        {
            _ = Broker.Value;

            Publish("wasmachine", "{\"device_name\": \"Wasmachine\", \"code_name\": \"Programma klaar\", \"code_event\": \"switch\"}");

            Assert.Contains("notification: Wasmachine: Programma klaar", ScreenShowing("notification: Wasmachine: Programma klaar"));
        }

        [Fact]
        public void PushMessage_ThatIsNoJson_ShowsNothing()
        {
            _ = Broker.Value;
            var before = Notifications();

            Publish("cv", "ketel storing {");
            // Messages on a topic arrive in order: once the next one shows, the first was handled.
            Publish("cv", "{\"device_name\": \"CV-ketel\", \"code_name\": \"Storing verholpen\", \"code_event\": \"boiler\"}");

            Assert.Contains("notification: CV-ketel: Storing verholpen", ScreenShowing("notification: CV-ketel: Storing verholpen"));
            var added = Notifications().Except(before).ToList();
            Assert.Equal(new[] { "CV-ketel: Storing verholpen" }, added.Select(n => n.ToString()));
        }
    }
}
