/*
 * Holds app-wide settings as static members: service and web addresses, date formats, chart,
 * polling and retry tunings, and client credentials. Impersonation.ClusterId is the one switch.
 * While it is null or empty, the computed RestBaseUri, ESB_CLIENT_ID and ESB_CLIENT_SECRET return
 * production values; otherwise they return dev values. Because these are computed on each read, a
 * change takes effect at the next call. Most other members are public static fields rather than
 * constants, so any code may reassign them at run time and all readers then see the new value.
 */
using System;

namespace SmartHome.Common
{
    public class GlobalSettings
    {
        
        // This contains the RESTAPI2.0 v1.2 baseurl. 

        public static Uri RestBaseUriPrd = new Uri("https://service.energyprovider.example/slimwonen/v1.2");
        /// <summary>
        /// Read only through RestBaseUri, and only while impersonation mode is on.
        /// </summary>
        public static Uri RestBaseUriDev = new Uri("https://service.energyprovider.example/slimwonen/v1.2dev");

        /// <summary>
        /// With ClusterId empty this returns RestBaseUriPrd. After ClusterId is set to any
        /// non-empty string, the next read returns RestBaseUriDev.
        /// </summary>
        public static Uri RestBaseUri => (!Impersonation.ImpersonationModeEnabled)
                                            ? RestBaseUriPrd
                                            : RestBaseUriDev;

        public class Impersonation
        {
            public static string DetectionPrefix = "##k";
            /// <summary>
            /// The sole input to ImpersonationModeEnabled. Its empty starting value keeps the app
            /// on production settings until something assigns it.
            /// </summary>
            public static string ClusterId = "";

            public static bool ImpersonationModeEnabled => !string.IsNullOrEmpty(ClusterId);
        }
        

        /// <summary>
        /// Each Uri is built in the static initializer, so a malformed string throws there and
        /// surfaces as a TypeInitializationException on first use of GlobalSettings.
        /// </summary>
        public static Uri SignUpDeltaInsightUri = new
                 Uri("https://www.energyprovider.example/slim-wonen");

        public static Uri ForgottenPasswordDeltaInsightUri = new Uri("http://www.insightportal.example");

        public static Uri ObledexInsightsVideoUri = new Uri("https://www.energyprovider.example/sites/default/files/videos/Inzicht_Commercial-2.mp4");

        public class Weather
        {
            public const string CONSUMER_KEY = "YOUR_WEATHER_CONSUMER_KEY";
            public const string CONSUMER_SECRET = "YOUR_WEATHER_CONSUMER_SECRET";
        }

        public static Uri ActivitiesRssFeedUrl = new Uri("https://www.energyprovider.example/feed/nieuws.xml");
        public static Uri DeltaOrderProductsUri = new Uri("http://www.comfortguide.example/extra-producten-bestellen.htm");

        public static Uri DeltaKnowledgeBasePage = new Uri("http://bit.ly/2nwmATU");
        public static Uri FixThermostatOfflineUrl = new Uri("http://bit.ly/2eg84NN");
        public static Uri WeatherDetailUrl = new Uri("http://www.regionalnews.example/weer/uitgebreid-weerbericht");

        public static Uri ObledexOrderInternetUrl = new Uri("http://klantworden.energyprovider.example");

        public static Uri RegisterObledexInsightsUri = new Uri("https://www.insightportal.example/");
        public static Uri OrderDeltaInsightsDongleUri = new Uri("https://mijn.energyprovider.example/dongel");

        public static Uri DeltaMoreInfoInsightUrl = new Uri("https://www.energyprovider.example/slim-wonen/energie-besparing/");
        public static Uri DeltaMoreInfoSmartmetersUrl = new Uri("https://www.gridoperator.example/consument/slimme-meter/prioriteitsaanvragen.htm");

        public static Uri ObledexInternetHelpUri = new Uri("http://bit.ly/2hoGduW");
        public static Uri WifiSupportUrl = new Uri("https://energyprovider.example/wifi");
        public static Uri ObledexSlimWonenAppUrl = new Uri("https://www.energyprovider.example/slim-wonen/app");

        public static Uri TipsFeedUrl = new Uri("https://www.energyprovider.example/feed/slimwonen.xml");

		public static Uri TargetUsageEnergyUrl = new Uri("https://www.insightportal.example/doelverbruik/elektriciteit/instellen");
		public static Uri TargetUsageGasUrl = new Uri("https://www.insightportal.example/doelverbruik/gas/instellen");

        /// <summary>
        /// The pattern has no fraction or offset. Formatting with it drops milliseconds and time
        /// zone, and an exact parse rejects text that includes them.
        /// </summary>
        public static string RestJsonDateRequestFormat = "yyyy-MM-ddTHH:mm:ss";
        public static string RestJsonDateResponseFormat = "yyyy-MM-ddTHH:mm:ss";



        public static bool FpPlatformIsUnavailable { get; set; }

        /// <summary>
        /// ddd and MMM are culture-sensitive, so an exact parse of English day and month names
        /// needs an English or invariant culture.
        /// </summary>
        public static string RssFeedActivitiesPublishedDateFormat = "ddd, dd MMM yyyy HH:mm:ss zzz";

        public static double ChartTimeDefaultVisibleBars = 6;
        public static double ChartTimePeriodDayDefaultVisibleBars = 4.95;
        public static double ChartTimePeriodQuarterDefaultVisible = 4.95;
        public static double ChartTimePeriodHourDefaultVisibleBars = 4.95;
        public static double ChartTimePeriodMonthDefaultVisibleBars = 6;

        public static int ChartTimePeriodQuarterDefaultNumberOfDays = 1;
        public static int ChartTimePeriodHourDefaultNumberOfDays = 7;
        public static int ChartTimePeriodDayDefaultNumberOfMonths = 3;
        public static int ChartTimePeriodMonthsDefaultNumberOfYears = 3;

        public static int ThermostatDefaultProcessDelay = 500;
        public static double ThermostatMinimumSecondsBetweenRequest = 2;
        public static int SmartPlugDefaultProcessDelay = 500;
        public static int SmartplugDefaultProcessRetries = 20;
        /// <summary>
        /// A gap of 7.5 seconds between live usage requests allows at most 8 requests per minute.
        /// </summary>
        public static double LiveUsageMinimumSecondsBetweenRequest = 7.5;
        public static double LiveUsageHistoryMinimumSecondsBetweenRequest = 5;
        /// <summary>
        /// At one point per 5-second history request, 18 points span 90 seconds.
        /// </summary>
        public static int LiveUsageHistoryMaxDataPointsToKeep = 18;
        public static double TipsIntervalInSeconds = 20;
        public static int TipsFeedNrOfDaysFilter = 30;

        public static int WeatherFetchDefaultRetries = 3;

        public static TimeSpan ViewStateRefreshThreshold = TimeSpan.FromSeconds(30);

        public class OAuth
        {
            /// <summary>
            /// This is expression-bodied, so it cannot be reassigned, unlike the
            /// OAuthExpireThreshold field below it.
            /// </summary>
            public static TimeSpan LastTokenCheckTimeThreshold => TimeSpan.FromMinutes(3);
            /// <summary>
            /// The trailing slash matters. A relative path combined through new Uri(base, relative)
            /// is appended after oauth2/; without the slash, it would replace that segment.
            /// </summary>
            public static Uri OAuthBaseUrl = new Uri("https://login.energyprovider.example/openam/oauth2/");
            public static TimeSpan OAuthExpireThreshold = TimeSpan.FromMinutes(5);
            
            public const string OAUTH_CONSUMER_KEY = "YOUR_OAUTH_CONSUMER_KEY";
            public const string OAUTH_CONSUMER_SECRET = "YOUR_OAUTH_CONSUMER_SECRET";
        }
	
	/// <summary>
	/// The client id and secret exist per environment as private constants and are reachable only
	/// through the two selector properties.
	/// </summary>
	public class ESB
        {
            private const string ESB_CLIENT_ID_DEV = "YOUR_ESB_CLIENT_ID_DEV";
            private const string ESB_CLIENT_SECRET_DEV = "YOUR_ESB_CLIENT_SECRET_DEV";

            private const string ESB_CLIENT_ID_PRD = "YOUR_ESB_CLIENT_ID_PRD";
            private const string ESB_CLIENT_SECRET_PRD = "YOUR_ESB_CLIENT_SECRET_PRD";

            public static string ESB_CLIENT_ID => (!Impersonation.ImpersonationModeEnabled)
                                                            ? ESB_CLIENT_ID_PRD
                                                            : ESB_CLIENT_ID_DEV;

            /// <summary>
            /// This checks the same flag as ESB_CLIENT_ID, so the id and secret come from the same
            /// environment unless ClusterId changes between the two reads.
            /// </summary>
            public static string ESB_CLIENT_SECRET => (!Impersonation.ImpersonationModeEnabled)
                                                            ? ESB_CLIENT_SECRET_PRD
                                                            : ESB_CLIENT_SECRET_DEV;
        }

        public static double ThermostatDefaultTemperatureDelta = 0.5;
        public static double ThermostatTextSwitcherInterval = 12;

        /// <summary>
        /// Per-platform keys for iOS and Android, each in store, alpha and beta variants.
        /// </summary>
        public static class HockeyAppConstants
        {
            public static string IOSApiKeyStore = "YOUR_IOS_APP_ID_STORE";
            public static string IOSApiKeyAlpha = "YOUR_IOS_APP_ID_ALPHA";
            public static string IOSApiKeyBeta = "YOUR_IOS_APP_ID_BETA";

            public static string AndroidApiKeyStore = "YOUR_ANDROID_APP_ID_STORE";
            public static string AndroidApiKeyAlpha = "YOUR_ANDROID_APP_ID_ALPHA";
            public static string AndroidApiKeyBeta = "YOUR_ANDROID_APP_ID_BETA";
        }

        public static int DefaultAnimationDuration = 200;
    }
}
