/*
 * Watches the device's network connection and tells the user when it drops or returns.
 * StartMonitor subscribes to connectivity change events and checks at once, and StopMonitor
 * unsubscribes. Every check, whether from an event, a Verify call or the alert's Retry button,
 * goes through VerifyConnectivityChanges. That method shows a localized offline alert when
 * disconnected, or a green toast when a connection comes back after being offline.
 * WasInternetPreviouslyAvailable carries the last known state between checks.
 */
using Acr.UserDialogs;
using Plugin.Connectivity.Abstractions;
using SmartHome.Services.Interface;
using Plugin.Connectivity;
using MvvmCross.Plugins.Messenger;
using System.Drawing;
using System;

namespace SmartHome.Services.Implementation
{
    public class ConnectivityService : IConnectivityService
    {
        private readonly IMvxMessenger _messenger;
        private readonly IUserDialogs _userDialogs;
        private MvxSubscriptionToken connectivityChangedToken;
        /// <summary>
        /// Handle of the open offline alert, kept so a later alert or the restored toast can close
        /// it first.
        /// </summary>
        private IDisposable offlineDialog;
        
        public ConnectivityService(IMvxMessenger messenger, IUserDialogs userDialogs)
        {
            this._messenger = messenger;
            this._userDialogs = userDialogs;
            // Starts true so a first check that finds a connection shows no restored toast.
            this.WasInternetPreviouslyAvailable = true;
        }

        public bool InternetConnectionAvailable
        {
            get { return CrossConnectivity.Current.IsConnected; }
        }

        public bool WasInternetPreviouslyAvailable { get; set; }

        public bool IsMonitoring { get; set; }

        public bool StartMonitor()
        {
            CrossConnectivity.Current.ConnectivityChanged += Connectivity_ConnectivityChanged;
            IsMonitoring = true;

            // Checks at once so a connection already lost before monitoring began is reported
            // without waiting for a change event.
            Verify();

            return IsMonitoring;
        }

        public bool StopMonitor()
        {
            CrossConnectivity.Current.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            IsMonitoring = false;

            // Records the state at stop, so the Verify in a later StartMonitor shows the restored
            // toast only if the connection was down when monitoring stopped.
            this.WasInternetPreviouslyAvailable = this.InternetConnectionAvailable;

            return true;
        }

        public void Verify()
        {
            VerifyConnectivityChanges(this.InternetConnectionAvailable);
        }

        private void VerifyConnectivityChanges(bool isConnected)
        {
            // Every offline report raises a new alert, even when the previous check was already
            // offline; the new alert replaces the previous one, so they do not stack.
            if (!isConnected)
            {
                NotifyOfflineStatus();
            }
            else if (isConnected && !this.WasInternetPreviouslyAvailable)
            {
                NotifyOnlineStatus();
            }

            // Example: an offline check stores false, the next connected check sees false and
            // shows the toast, then stores true so further connected checks stay silent.
            this.WasInternetPreviouslyAvailable = isConnected;
        }

        private void NotifyOfflineStatus()
        {
            var message = App.LocalizationProvider.GetText (LanguageKeyConstants.Generic, "ConnectivityService",  "NoConnectionMessage");
            var title = App.LocalizationProvider.GetText(LanguageKeyConstants.Generic, "ConnectivityService", "NoConnectionTitle");
            var textButton = App.LocalizationProvider.GetText(LanguageKeyConstants.Generic, "ConnectivityService", "Retry");
                       
            try
            {
                 offlineDialog?.Dispose();
                 // Retry reruns Verify, which shows a fresh alert if still offline or the toast if
                 // back online.
                 offlineDialog = _userDialogs.Alert(new AlertConfig()
                {
                    Title = title,
                    Message = message,
                    OkText= textButton,
                    OnAction = () => Verify()
                });
            }
            catch(Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
        }

        private void NotifyOnlineStatus()
        {
            var backgroundColor  = System.Drawing.Color.FromArgb(156, 222, 107);//Rgb(156, 222, 107)
            try
            {
                offlineDialog?.Dispose();
            }
            catch(Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
            finally
            {
                // Runs in finally so the toast appears even if closing the alert throws.
                var message = App.LocalizationProvider.GetText(LanguageKeyConstants.Generic, "ConnectivityService", "ConnectionRestoredMessage");
                _userDialogs.Toast(new ToastConfig(message)
                {
                    BackgroundColor = backgroundColor,
                    MessageTextColor = System.Drawing.Color.DarkGreen,
                    Duration = TimeSpan.FromSeconds(4)
                });
            }
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            VerifyConnectivityChanges(e.IsConnected);
        }
    }
}
