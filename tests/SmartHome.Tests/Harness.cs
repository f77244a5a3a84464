/*
 * Starts the app for a test: StartApp replaces the MvvmCross container, registers recording fakes
 * for platform services, deletes stored accounts and runs App.Initialize. It then points each
 * server address the app uses at a local server loaded from a data file. Servers are cached per
 * data file, so each one starts once per run. StartApp resets static state, so parallel tests are
 * turned off. Load builds view models as navigation does, and WaitFor polls for work the app
 * starts without awaiting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.WebBrowser;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Feedback;
using SmartHome.Interfaces;
using SmartHome.Services.Helper;
using Xamarin.Auth;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartHome.Tests
{
    /// <summary>
    /// Starts the app as its platform does: a fresh container with the platform services as small
    /// fakes, App.Initialize, and the app's server addresses pointed at an in-process stand-in
    /// server loaded from a test data file.
    /// </summary>
    public static class Harness
    {
        /// <summary>
        /// Maps each data file to its server's URL. It is read and filled under a lock, so two
        /// first calls for the same file start only one server.
        /// </summary>
        private static readonly Dictionary<string, string> Servers = new Dictionary<string, string>();

        public static Dialogs Dialogs { get; private set; }
        public static Browser Browser { get; private set; }
        public static Navigator Navigator { get; private set; }
        public static List<string> Tracked { get; } = new List<string>();

        /// <summary>
        /// Port 0 lets the system pick a free port, and the URL is then read back from server.Urls.
        /// </summary>
        public static string StartServer(string dataFile = "server.json")
        {
            lock (Servers)
            {
                if (!Servers.TryGetValue(dataFile, out var url))
                {
                    var server = SmartHome.Stubs.EsbServer.Create(Path.Combine(AppContext.BaseDirectory, "Data", dataFile), 0);
                    server.StartAsync().GetAwaiter().GetResult();
                    Servers[dataFile] = url = server.Urls.First();
                }
                return url;
            }
        }

        public static void StartApp(string dataFile = "server.json")
        {
            var server = StartServer(dataFile);
            // The session of the previous start ends as the app ends one: by signing out.
            if (Mvx.CanResolve<Services.Interface.IAuthenticationService>())
                Mvx.Resolve<Services.Interface.IAuthenticationService>().Logout(LoginPlatform.DeltaSSO);
            // Replacing the container drops every singleton from the previous start.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMeasurementHelper>(new Measurement());
            Mvx.RegisterSingleton<IFeedbackHelper>(new Feedback());
            Mvx.RegisterSingleton<IHttpClientHelper>(new HttpHelper());
            Mvx.RegisterSingleton<IAppInfo>(new AppInfo());
            Mvx.RegisterSingleton<IMvxWebBrowserTask>(Browser = new Browser());
            UserDialogs.Instance = Dialogs = new Dialogs();
            // Resets the network and the recorded lists, so a test that went offline or tracked
            // screens does not affect the next one.
            Android.App.Device.NetworkUp = true;
            Navigator = new Navigator();
            Tracked.Clear();
            // Deletes stored accounts for every LoginPlatform value, so the app starts signed out.
            var store = AccountStore.Create();
            foreach (LoginPlatform platform in Enum.GetValues(typeof(LoginPlatform)))
                foreach (var account in store.FindAccountsForService(platform.ToString()).ToList())
                    store.DeleteAsync(account, platform.ToString()).Wait();
            GlobalSettings.Impersonation.ClusterId = "";

            // The addresses below are set after Initialize, so they are the values in effect once
            // it returns.
            new App().Initialize();

            // Production and development both point at the same server and differ only in path.
            GlobalSettings.RestBaseUriPrd = new Uri(server + "/slimwonen/v1.2");
            GlobalSettings.RestBaseUriDev = new Uri(server + "/slimwonen/v1.2dev");
            GlobalSettings.OAuth.OAuthBaseUrl = new Uri(server + "/openam/oauth2/");
            GlobalSettings.ActivitiesRssFeedUrl = new Uri(server + "/feed/nieuws.xml");
            GlobalSettings.TipsFeedUrl = new Uri(server + "/feed/slimwonen.xml");
            Environment.SetEnvironmentVariable(YahooWeatherNET.WeatherReport.ServerSetting, server);
        }

        public static T Resolve<T>() where T : class => Mvx.Resolve<T>();

        /// <summary>Builds a view model as navigation does: the container, Init by name, Start.</summary>
        public static T Load<T>(object parameters = null) where T : IMvxViewModel
        {
            // Turns the parameters into a simple property dictionary, as navigation does, so Init
            // receives them by name.
            var request = new MvxViewModelRequest(typeof(T), new MvxBundle(MvxBundle.ToSimplePropertyDictionary(parameters)), null, null);
            return (T)new MvxViewModelLoader().LoadViewModel(request);
        }

        public static async Task SignIn(string user = "jansen", string password = "welkom01")
        {
            Assert.True(await Resolve<Services.Interface.IAuthenticationService>().LoginAsync(LoginPlatform.DeltaSSO, user, password));
        }

        /// <summary>Waits until the condition holds, for work the app starts without awaiting.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the deadline, so a condition that already holds
            // returns at once. Otherwise the check repeats every 20 ms until the assertion fails
            // at the deadline.
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        private class Measurement : IMeasurementHelper
        {
            public string UserId { get; set; }
            /// <summary>
            /// Screen views are recorded by name and events as category/action/label, all in the
            /// one Tracked list in call order.
            /// </summary>
            public void TrackView(string screenName, Dictionary<string, object> additionalParameters = null) => Tracked.Add(screenName);
            public void TrackEvent(string screenName, string category, string action, string label) => Tracked.Add($"{category}/{action}/{label}");
        }

        private class Feedback : IFeedbackHelper
        {
            public string SetUserEmail { set { } }
            public string SetUserName { set { } }
            public void GiveFeedbackForCurrentState(bool takeScreenShot = false) { }
        }

        private class HttpHelper : IHttpClientHelper
        {
            /// <summary>
            /// Each access returns a new handler.
            /// </summary>
            public HttpMessageHandler MessageHandler => new HttpClientHandler();
        }

        private class AppInfo : IAppInfo
        {
            public string AppVersion => "1.0";
        }
    }

    /// <summary>Shows nothing: records each dialog and answers confirmations with Answer.</summary>
    public class Dialogs : UserDialogsBase
    {
        public List<string> Shown { get; } = new List<string>();
        /// <summary>
        /// Defaults to true, so confirmations are accepted unless a test sets it to false.
        /// </summary>
        public bool Answer { get; set; } = true;

        public override IDisposable Alert(AlertConfig config)
        {
            // Alerts are recorded as "Title: Message" and confirmations as "Title? Message", so
            // tests can tell them apart.
            Shown.Add(config.Title + ": " + config.Message);
            return new MemoryStream();
        }

        public override IDisposable Confirm(ConfirmConfig config)
        {
            Shown.Add(config.Title + "? " + config.Message);
            // The answer is delivered synchronously, before Confirm returns.
            config.OnAction?.Invoke(Answer);
            return new MemoryStream();
        }

        public override IDisposable Toast(ToastConfig cfg)
        {
            Shown.Add(cfg.Message);
            return new MemoryStream();
        }
    }

    public class Browser : IMvxWebBrowserTask
    {
        public List<string> Opened { get; } = new List<string>();
        public void ShowWebPage(string url) => Opened.Add(url);
    }

    /// <summary>The platform's view dispatcher: records what is shown and closed, runs UI work at once.</summary>
    public class Navigator : MvxSingleton<IMvxMainThreadDispatcher>, IMvxViewDispatcher
    {
        public List<MvxViewModelRequest> Shown { get; } = new List<MvxViewModelRequest>();
        public List<IMvxViewModel> Closed { get; } = new List<IMvxViewModel>();

        /// <summary>
        /// Runs the action at once on the calling thread, so UI work finishes before the caller
        /// goes on.
        /// </summary>
        public bool RequestMainThreadAction(Action action)
        {
            action();
            return true;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            Shown.Add(request);
            return true;
        }

        public bool ChangePresentation(MvxPresentationHint hint)
        {
            // Any hint that is not a close hint adds null.
            Closed.Add((hint as MvxClosePresentationHint)?.ViewModelToClose);
            return true;
        }
    }
}
