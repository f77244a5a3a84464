using System;
using System.IO;
using System.Linq;
using Android.App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartHome.Droid.Tests
{
    /// <summary>
    /// The program as the README starts it, in-process: the stand-in server on a free loopback
    /// port, SMARTHOME_SERVER and WEATHER_SERVER pointing at it, and the app launched on the
    /// device stand-in. One device per test run, like one phone.
    /// </summary>
    public static class Phone
    {
        private static readonly Lazy<string> Boot = new Lazy<string>(() =>
        {
            var server = SmartHome.Stubs.EsbServer.Create(Path.Combine(AppContext.BaseDirectory, "Data", "server.json"), 0);
            server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable(Setup.ServerSetting, server.Urls.First());
            Environment.SetEnvironmentVariable(YahooWeatherNET.WeatherReport.ServerSetting, server.Urls.First());
            Device.Start(typeof(Views.SplashScreen).Assembly);
            return Screen();
        });

        /// <summary>The screen right after the app started.</summary>
        public static string BootScreen => Boot.Value;

        /// <summary>The screen once the app is idle.</summary>
        public static string Screen()
        {
            Device.WaitIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(20));
            return Device.Screen();
        }

        /// <summary>
        /// Does what the user does once the app is idle, and gives the screen after it. A view to
        /// tap or type into that is not there yet (a list still loading) is waited for, up to 10 s.
        /// </summary>
        public static string Do(Action action)
        {
            _ = BootScreen;
            var end = DateTime.Now.AddSeconds(10);
            while (true)
            {
                try
                {
                    action();
                    return Screen();
                }
                catch (ArgumentException) when (DateTime.Now < end)
                {
                    Screen();
                }
            }
        }

        /// <summary>The screen once it shows what the condition waits for (data loaded in the background), within the time.</summary>
        public static string Until(Func<string, bool> condition, int seconds = 15)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            var screen = Screen();
            while (!condition(screen) && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(250);
                screen = Screen();
            }
            Assert.True(condition(screen), screen);
            return screen;
        }

        /// <summary>Back to the tab bar (pressing Back), on the given tab.</summary>
        public static string Tab(string tab)
        {
            _ = BootScreen;
            while (!(Device.Top is TabActivity))
                Do(Device.Back);
            return Do(() => Device.Tab(tab));
        }

        /// <summary>Signs in through the Account tab and the login screen, unless already signed in.</summary>
        public static void SignIn(string user = "jansen", string password = "welkom01")
        {
            if (Tab("Account").Contains("\"Ingelogd als\""))
                return;
            Do(() => Device.Tap("AccountButton"));
            Do(() => Device.Type("UserNameView", user));
            Do(() => Device.Type("PasswordView", password));
            Do(() => Device.Tap("AgreeTermsView"));
            Assert.Contains("\"Ingelogd als\"", Do(() => Device.Tap("LoginButton")));
        }

        /// <summary>Signs out through the Account tab (confirming), unless already signed out.</summary>
        public static void SignOut()
        {
            if (!Tab("Account").Contains("\"Ingelogd als\""))
                return;
            Do(() => Device.Tap("AccountButton"));
            Do(() => Device.Answer("Afmelden"));
        }
    }
}
