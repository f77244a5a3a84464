using System;
using MvvmCross.Platform;
using MvvmCross.Plugins.WebBrowser;
using SmartHome.Common;
using SmartHome.Navigation.Parameters;

namespace SmartHome.Navigation
{
    /// <summary>
    /// Opens a page in the browser and, when a measurement is given, tracks it as an outgoing link.
    /// </summary>
    public static class WebBrowser
    {
        public static void OpenUrl(string url, MeasurementParameter measurement = null)
        {
            Mvx.Resolve<IMvxWebBrowserTask>().ShowWebPage(url);

            if (measurement != null)
                Mvx.Resolve<IMeasurementHelper>().TrackEvent(measurement.ScreenName,
                    measurement.Category ?? MeasurementConstants.EventCategoryLink,
                    measurement.Action ?? url, measurement.Label);
        }

        public static void OpenUrl(Uri url, MeasurementParameter measurement = null)
        {
            OpenUrl(url.ToString(), measurement);
        }

        /// <summary>
        /// The browser task always opens the page outside the app, so the flag changes nothing.
        /// </summary>
        public static void OpenUrl(Uri url, bool openExternally)
        {
            OpenUrl(url.ToString());
        }
    }
}
