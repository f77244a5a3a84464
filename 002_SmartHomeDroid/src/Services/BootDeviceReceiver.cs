/*
 * Starts NotificationService once the device finishes booting. The receiver is also declared for
 * connectivity and Wi-Fi state broadcasts, but OnReceive acts only on the boot action.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Java.Lang;

namespace SmartHome.Droid.Services
{
    [BroadcastReceiver(Enabled = true, Exported = true)]
    [IntentFilter(new[] { Intent.ActionBootCompleted, ConnectivityManager.ConnectivityAction, WifiManager.NetworkStateChangedAction })]
    class BootDeviceReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (Intent.ActionBootCompleted.Equals(intent.Action))
            {
                StartServiceDirectly(context);
            }
        }

        void StartServiceDirectly(Context context)
        {
            var intent = new Intent(context, typeof(NotificationService));
            context.StartService(intent);

            Thread.Sleep(10000);
        }
    }
}
