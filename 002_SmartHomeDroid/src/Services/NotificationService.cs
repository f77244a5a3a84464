/*
 * Runs in the background, keeps an MQTT connection open with the stored login and password, and
 * turns each message on the user's push-notification topic into a system notification. Connect
 * attempts come from OnCreate, from the nested InternetReceiver when the network comes back, and
 * from a 3-second timer. The timer runs after a failed connect or a closed connection and is
 * stopped once connected. isConnecting and the timer are guarded by lock(this) because these
 * triggers arrive on different threads. Incoming messages are parsed as JSON into
 * PushNotificationJsonModel; those that fail to parse or have an undefined notify type are logged
 * and dropped.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;

using MvvmCross.Platform.Logging;

using Newtonsoft.Json;

using SmartHome.Core.Abstractions;
using SmartHome.Core.Common.Enums;
using SmartHome.Core.Implementations;
using SmartHome.Core.Models;
using SmartHome.Core.Models.Json;
using SmartHome.Droid.Implementations;

using System;
using System.Threading;

using uPLibrary.Networking.M2Mqtt.Messages;

namespace SmartHome.Droid.Services
{
    [Service(Exported = true, Enabled = true)]
    public class NotificationService : Service
    {
        /// <summary>
        /// Log and parser exist from construction on. The MQTT service and data container are built
        /// in OnCreate, and the data container receives this service.
        /// </summary>
        public NotificationService()
        {
            log = new MvxLog();
            parserProvider = new ParserProvider();
        }

        public override void OnCreate()
        {
            base.OnCreate();

            log.Trace(TAG, $"[{TAG}][OnCreate] start...");

            // Handlers are attached before the first connect, so a connection closing during that
            // attempt already starts the retry timer.
            mqttService = new AndroidMqttService(log);
            mqttService.ConnectionClosed += OnConnectionClosed;
            mqttService.MqttMessageReceived += OnMessageReceived;

            // The event is static and outlives this instance, which is why OnDestroy detaches the
            // handler.
            InternetReceiver.ConnectionChanged += OnInternetChanged;

            dataContainer = new AndroidDataContainer(this);

            // The client id is kept in the data container so restarts reuse the same id. A new
            // Guid string is stored only when none is found.
            clientId = dataContainer.GetValue(CLIENT_ID_KEY);

            if (string.IsNullOrEmpty(clientId))
            {
                clientId = Guid.NewGuid().ToString();
                dataContainer.AddValue(CLIENT_ID_KEY, clientId);
            }

            // The receiver reports only changes, so the state at start is read here.
            var activeNetwork = (GetSystemService(ConnectivityService) as ConnectivityManager).ActiveNetworkInfo;
            hasInternet = activeNetwork != null && activeNetwork.IsConnected;

            TryConnectToMqtt();
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread every 3 seconds while the timer exists. It
        /// reads isConnecting without the lock, but TryConnectToMqtt checks again under the lock,
        /// so an overlapping tick just returns there.
        /// </summary>
        void OnTickReconnect(object state)
        {
            log.Trace(TAG, $"[{TAG}][OnTickReconnect] start.");

            if (isConnecting || !hasInternet)
            {
                log.Trace(TAG, $"[{TAG}][OnTickReconnect] is connecting or no internet.");
                return;
            }

            if (mqttService.IsConnected)
            {
                log.Trace(TAG, $"[{TAG}][OnTick] mqttService is connected.");
                return;
            }

            TryConnectToMqtt();
        }

        /// <summary>
        /// async void: exceptions outside the try would not reach the caller. Runs one connect at a
        /// time, as timer ticks and online broadcasts come on different threads.
        /// </summary>
        async void TryConnectToMqtt()
        {
            // Check and set happen in one lock, so a second caller returns at once. The flag is
            // cleared again in the finally after the connect, or in the else branch when
            // credentials are missing.
            lock(this)
            {
                if (isConnecting)
                    return;
                isConnecting = true;
            }

            var login = dataContainer.GetValue(LOGIN_KEY);
            var passord = dataContainer.GetValue(PASSWORD_KEY);

            log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] login: {login}, clientId: {clientId}");

            if (!string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(passord))
            {
                log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] try connect to mqtt");

                isConnecting = true;

                try
                {
                    await mqttService.ConnectAsync(login, passord, clientId);
                    // A connect that returned without throwing shows the network is up, so the
                    // flag is set even if no broadcast reported it.
                    hasInternet = true;
                }
                catch (Exception ex)
                {
                    log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] connection exception: {ex.Message}");
                }
                finally
                {
                    isConnecting = false;
                }

                // Checked after the finally, so both success and a caught exception land here.
                // Success stops retrying and subscribes. Failure starts the timer, which does
                // nothing if the timer is already running.
                if (mqttService.IsConnected)
                {
                    StopTimer();

                    // With login user1 the topic is /users/user1/in/push_notifications/#, and the
                    // # wildcard covers every subtopic under push_notifications.
                    var topic = string.Format(PUSH_NOTIFICATION_TOPIC_FORMAT, login);

                    log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] Connected to mqtt");
                    log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] Subscrybe to '{topic}' topic");

                    // QoS level 2 asks the broker for exactly-once delivery.
                    mqttService.Subscribe(topic, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE);
                }
                else
                {
                    StartTimer();

                    log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] Can't connect to mqtt");
                }
            }
            else
            {
                // No timer is started here, so a later attempt needs an online broadcast, a timer
                // that is already running, or a new OnCreate.
                isConnecting = false;
                log.Trace(TAG, $"[{TAG}][TryConnectToMqtt] login info inccorect.");
            }
        }

        /// <summary>
        /// Handlers are removed first so the disconnect below does not fire OnConnectionClosed and
        /// restart the timer. The topic is rebuilt from the stored login to match the one
        /// subscribed to.
        /// </summary>
        public override async void OnDestroy()
        {
            base.OnDestroy();

            log.Trace(TAG, $"[{TAG}][OnDestroy] start...");

            mqttService.MqttMessageReceived -= OnMessageReceived;
            mqttService.ConnectionClosed -= OnConnectionClosed;

            InternetReceiver.ConnectionChanged -= OnInternetChanged;

            if(mqttService.IsConnected)
            {
                var login = dataContainer.GetValue(LOGIN_KEY);
                var topic = string.Format(PUSH_NOTIFICATION_TOPIC_FORMAT, login);

                mqttService.Unsubscribe(topic);
                await mqttService.DisconnectAsync();
            }

            reconnectTimer?.Dispose();
        }

        /// <summary>
        /// Returning null refuses binding; the service is only started, as BootDeviceReceiver does
        /// with StartService.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Empty payloads are skipped, and GetMessageModel returns null for payloads it cannot
        /// parse, so only parsed models reach BuildNotifyMessage.
        /// </summary>
        void OnMessageReceived(object sender, MqttMessage e)
        {
            log.Trace(TAG, $"[{TAG}][OnMessageReceived] mqtt message is t:{e.Topic}, {e.Message}");

            if (!string.IsNullOrEmpty(e.Message))
            {
                var messageModel = GetMessageModel(e.Message);
                if (messageModel != null)
                {
                    BuildNotifyMessage(messageModel);
                }
            }
        }

        void BuildNotifyMessage(PushNotificationJsonModel model)
        {
            log.Trace(TAG, $"[{TAG}][BuildNotifyMessage] start...");

            try
            {
                if (model != null)
                {
                    var notifyType = model.GetNotifyType();

                    // Undefined types are logged and not shown. The title is DeviceName, and the
                    // text is CodeName or an empty string when that is null.
                    if (notifyType != NotifyType.Undefined)
                    {

                        var deviceName = model.DeviceName;
                        var codeName = model.CodeName ?? "";

                        // SetDefaults(-1) sets every default bit, the same as
                        // NotificationCompat.DefaultAll: sound, vibration and lights.
                        var builder = new NotificationCompat.Builder(this)
                                                            .SetSmallIcon(Resource.Drawable.notification_icon_background)
                                                            .SetContentTitle(deviceName)
                                                            .SetContentText(codeName)
                                                            .SetDefaults(-1);

                        // Large icon and colour are set only from API 21 up. Types other than Fan,
                        // Switch and Boiler leave the bitmap null and get no large icon.
                        if ((int)Build.VERSION.SdkInt >= 21)
                        {
                            Bitmap largeIconBitmap = null;

                            switch (notifyType)
                            {
                                case NotifyType.Fan:
                                    largeIconBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.fan);
                                    break;
                                case NotifyType.Switch:
                                    largeIconBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.socket);
                                    break;

                                case NotifyType.Boiler:
                                    largeIconBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.boiler);
                                    break;

                            }

                            if (largeIconBitmap != null)
                            {
                                builder.SetLargeIcon(largeIconBitmap);
                            }

                            builder.SetColor(ContextCompat.GetColor(BaseContext, Resource.Color.mainColor));
                        }

                        var notification = builder.Build();

                        var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                        // The post-increment posts with the current id, and the reset keeps ids
                        // between 0 and 9. After posting id 9 the counter reaches 10 and goes back
                        // to 0, so the eleventh notification reuses the first one's id and
                        // replaces it if it is still shown.
                        notificationManager.Notify(notificationId++, notification);

                        if (notificationId >= 10)
                        {
                            notificationId = 0;
                        }
                    }
                    else
                    {
                        log.Trace(TAG, $"[{TAG}][BuildNotifyMessage] Don't need notify. Code_event: {model.CodeEvent}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps a failed build or post from escaping the MQTT message
                // handler.
                log.Trace(TAG, $"[{TAG}][BuildNotifyMessage] Can't notify. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns null after logging on a JSON error or any other exception, so callers only need
        /// a null check.
        /// </summary>
        PushNotificationJsonModel GetMessageModel(string message)
        {
            log.Trace(TAG, $"[{TAG}][GetMessageModel] start...");

            try
            {
                return parserProvider.FromJson<PushNotificationJsonModel>(message);
            }
            catch (JsonException jsonEx)
            {
                log.Trace(TAG, $"[{TAG}][GetMessageModel] can't parse: {message}");
                log.Trace(TAG, $"[{TAG}][GetMessageModel] JsonException: {jsonEx.Message}");
            }
            catch (Exception ex)
            {
                log.Trace(TAG, $"[{TAG}][GetMessageModel] Exception: {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// A dropped connection starts retrying. StartTimer creates a timer only when none exists,
        /// so repeated closes add no timers.
        /// </summary>
        void OnConnectionClosed(object sender, EventArgs e)
        {
            log.Trace(TAG, $"[{TAG}][OnConnectionClosed] start...");

            StartTimer();
        }

        void StartTimer()
        {
            lock(this)
            {
                if (reconnectTimer == null)
                {
                    log.Trace(TAG, $"[{TAG}][StartTimer] start...");
                    // Due time 0 gives an immediate first tick, then one every 3000 ms.
                    reconnectTimer = new Timer(OnTickReconnect, null, 0, 3000);
                }
            }
        }

        void StopTimer()
        {
            lock(this)
            {
                if (reconnectTimer != null)
                {
                    log.Trace(TAG, $"[{TAG}][StopTimer] stop...");

                    // Setting the field back to null is what lets StartTimer create a new timer
                    // later.
                    reconnectTimer.Dispose();
                    reconnectTimer = null;
                }
            }
        }

        void OnInternetChanged(object sender, bool hasInternet)
        {
            log.Trace(TAG, $"[{TAG}][OnInternetChanged] hasInternet: {hasInternet}");

            // The parameter shadows the field, hence this. Going offline only records the flag,
            // and timer ticks then return early until the network is back.
            this.hasInternet = hasInternet;

            if(hasInternet)
            {
                TryConnectToMqtt();
            }
        }

        /// <summary>
        /// Minimal IMvxLog that writes every level to the Android debug log under TAG. With format
        /// parameters it appends only the first one. It returns true whether or not a message was
        /// written.
        /// </summary>
        class MvxLog : IMvxLog
        {
            public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
            {
                if(messageFunc != null)
                {
                    if (formatParameters.Length == 0)
                    {
                        Android.Util.Log.Debug(TAG, $"[{messageFunc()}]");
                    }
                    else
                    {
                        Android.Util.Log.Debug(TAG, $"[{messageFunc()}] {formatParameters[0]}");
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Declared through attributes so Android creates it for connectivity and Wi-Fi state
        /// broadcasts. The static event lets the service listen without a reference to that
        /// receiver instance.
        /// </summary>
        [BroadcastReceiver(Enabled = true)]
        [IntentFilter(new[] { ConnectivityManager.ConnectivityAction, WifiManager.NetworkStateChangedAction })]
        class InternetReceiver : BroadcastReceiver
        {
            public static event EventHandler<bool> ConnectionChanged;

            public override void OnReceive(Context context, Intent intent)
            {
                Log.Debug(TAG, "[NotificationService][InternetReceiver][OnReceive] action: " + intent.Action);

                // Wi-Fi network state and connectivity changes both report.
                if (intent.Action == WifiManager.NetworkStateChangedAction || intent.Action == ConnectivityManager.ConnectivityAction)
                {
                    var connectivityManager = context.GetSystemService(ConnectivityService) as ConnectivityManager;

                    var anetInfo = connectivityManager.ActiveNetworkInfo;

                    // Reports true only when an active network exists and is connected, so losing
                    // all networks reports false.
                    ConnectionChanged?.Invoke(this, anetInfo != null && anetInfo.IsConnected);
                }
            }
        }

		const string TAG = "NotificationService";
		/// <summary>
		/// Format for the per-user topic, where {0} is the login.
		/// </summary>
		const string PUSH_NOTIFICATION_TOPIC_FORMAT = "/users/{0}/in/push_notifications/#";

        /// <summary>
        /// Keys under which the data container stores the client id and the credentials read by
        /// TryConnectToMqtt.
        /// </summary>
        const string CLIENT_ID_KEY = "ClientIdKey";
        const string LOGIN_KEY = "LoginKey";
        const string PASSWORD_KEY = "PasswordKey";

        string clientId;

        IMqttService mqttService;
        IDataContainer dataContainer;
        IParserProvider parserProvider;

        MvxLog log;

        /// <summary>
        /// Non-null while retrying; assigned only under lock(this) in StartTimer and StopTimer.
        /// </summary>
        Timer reconnectTimer;

        /// <summary>
        /// Shared between timer ticks, broadcasts and the connect path, which run on different
        /// threads.
        /// </summary>
        bool isConnecting;
        bool hasInternet;

        /// <summary>
        /// Id of the next notification, kept between 0 and 9.
        /// </summary>
        int notificationId;
    }
}
