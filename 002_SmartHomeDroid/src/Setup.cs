/*
 * Creates the shared App and, after the framework's own last setup step, registers one Android
 * implementation for each of the measurement, app info, feedback and HTTP handler interfaces, plus
 * the weather icon font. When the SMARTHOME_SERVER environment variable holds text, the five
 * service addresses in GlobalSettings are then moved onto that server through OnServer, so those
 * calls all go to one host.
 */
using System;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using SmartHome.Common;
using SmartHome.Feedback;
using SmartHome.Interfaces;
using SmartHome.Services.Helper;

namespace SmartHome.Droid
{
    /// <summary>
    /// Starts the app on Android: creates App and registers the platform's implementations of the
    /// core's interfaces.
    /// </summary>
    public class Setup : MvxAppCompatSetup
    {
        /// <summary>
        /// Points the app at one server for every service it calls, e.g. http://127.0.0.1:5080.
        /// </summary>
        public const string ServerSetting = "SMARTHOME_SERVER";

        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override MvxApplication CreateApp()
        {
            return new App();
        }

        protected override void InitializeLastChance()
        {
            base.InitializeLastChance();

            Mvx.RegisterSingleton<IMeasurementHelper>(new MeasurementHelper());
            Mvx.RegisterSingleton<IAppInfo>(new AppInfo());
            Mvx.RegisterSingleton<IFeedbackHelper>(new FeedbackHelper(ApplicationContext));
            Mvx.RegisterSingleton<IHttpClientHelper>(new HttpClientHelper());
            Iconize.With(new WeatherIconsModule());

            var server = Environment.GetEnvironmentVariable(ServerSetting);
            if (!string.IsNullOrEmpty(server))
            {
                // Text that is not an absolute URI throws here, before any address has been
                // changed.
                var serverUri = new Uri(server);
                GlobalSettings.RestBaseUriPrd = OnServer(serverUri, GlobalSettings.RestBaseUriPrd);
                GlobalSettings.RestBaseUriDev = OnServer(serverUri, GlobalSettings.RestBaseUriDev);
                GlobalSettings.OAuth.OAuthBaseUrl = OnServer(serverUri, GlobalSettings.OAuth.OAuthBaseUrl);
                GlobalSettings.ActivitiesRssFeedUrl = OnServer(serverUri, GlobalSettings.ActivitiesRssFeedUrl);
                GlobalSettings.TipsFeedUrl = OnServer(serverUri, GlobalSettings.TipsFeedUrl);
            }
        }

        /// <summary>The address on the given server, keeping its path.</summary>
        private static Uri OnServer(Uri server, Uri address)
        {
            return new Uri(server, address.PathAndQuery);
        }
    }
}
