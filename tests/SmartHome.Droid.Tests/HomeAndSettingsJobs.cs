/*
 * Runs the Home widgets and the Usage, settings, sign-in and information screens through the Phone
 * and Device helpers and asserts on the screen text they return. xUnit makes a new instance for
 * each test and disposes it afterwards, so the constructor and Dispose bracket every test: network
 * up and no dialog open at the start, network up and signed out at the end. The private helpers
 * wrap the common steps: tapping or answering a dialog while returning the screen, waiting out the
 * Home tab's delayed reload, reading the page a step opens in the browser log, showing screens
 * that no button leads to, and pulling a view's text out of the screen by its id. Tests that
 * change server-side state, such as the thermostat set point, a plug or a home widget, undo the
 * change before they end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform.Core;
using SmartHome.Common;
using SmartHome.ViewModels;
using Xunit;

namespace SmartHome.Droid.Tests
{
    /// <summary>
    /// The jobs of the Home widgets and of the Usage, Devices, Version, Settings, More, About, Home
    /// settings, product, newcomer and account-info screens, by tapping and typing on the device
    /// stand-in. Each test starts from the state it needs and ends signed out, the state the
    /// phone starts in.
    /// </summary>
    public class HomeAndSettingsJobs : IDisposable
    {
        /// <summary>
        /// This is computed once, when the class is first used, and matches the "Doel voor
        /// &lt;maand&gt;" labels on the Usage tab.
        /// </summary>
        private static readonly string Month = DateTime.Today.ToString("MMMM", new CultureInfo("nl-NL"));

        /// <summary>
        /// Starts online, with no dialog left open (e.g. a sign-out question nobody answered).
        /// </summary>
        public HomeAndSettingsJobs()
        {
            // BootScreen is read only for its side effect; the value is discarded.
            _ = Phone.BootScreen;
            Device.NetworkUp = true;
            // The last dialog in Device.Dialogs is dismissed and the count is read again until
            // none are left, so a question left open by an earlier test cannot catch the first
            // tap.
            while (Device.Run(() => Device.Dialogs.Count) > 0)
                Device.Run(() => Device.Dialogs.Last().Dismiss());
        }

        public void Dispose()
        {
            // The network is restored before SignOut, so a test that stopped while offline does
            // not carry that into the sign-out or into the next test.
            Device.NetworkUp = true;
            Phone.SignOut();
        }

        /// <summary>
        /// Each helper runs its action inside Phone.Do and returns the screen text that results.
        /// </summary>
        private static string Tap(string idOrText) => Phone.Do(() => Device.Tap(idOrText));

        private static string Answer(string button) => Phone.Do(() => Device.Answer(button));

        /// <summary>The Home tab once its delayed reload (1.75 s after it shows) is done.</summary>
        private static string Home()
        {
            Phone.Tab("Home");
            // Two seconds covers the 1.75 s delay with 250 ms to spare before the screen is read.
            Thread.Sleep(2000);
            return Phone.Screen();
        }

        /// <summary>The page the action opens in the browser, or null.</summary>
        private static string PageOpenedBy(Action action)
        {
            // Only entries added after this count are looked at. For example, with 3 pages logged
            // before and 4 after, Skip(3) leaves the new page. If none is added, LastOrDefault
            // gives null, and if several are added, the last one is returned.
            var before = Device.Run(() => Device.Browser.Count);
            Phone.Do(action);
            return Device.Run(() => Device.Browser.Skip(before).LastOrDefault());
        }

        /// <summary>
        /// Shows a view model's screen the way the app's navigation does (ShowViewModel), for the
        /// screens no button of the app leads to (newcomer, account info).
        /// </summary>
        private static string Show<TViewModel>() =>
            Phone.Do(() => ((IMvxViewDispatcher)MvxSingleton<IMvxMainThreadDispatcher>.Instance).ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), null, null, null)));

        /// <summary>
        /// The text captured is the quoted text after "#id ", so `#SetPoint "20,5°"` gives "20,5°".
        /// With no match, the group's Value is an empty string.
        /// </summary>
        private static string Text(string screen, string id) => Regex.Match(screen, "#" + id + " \"([^\"]*)\"").Groups[1].Value;

        #region Home widgets

        [Fact]
        public void Weather_ShowsTheUsersCityAndOpensTheDetailsPage()
        {
            Phone.SignIn();
            var home = Home();

            Assert.Contains("TextView \"Middelburg\"", home);
            Assert.Contains("#WeatherTemperature \"12°\"", home);
            Assert.Contains("#WeatherIcon \"wi-day-cloudy\"", home);
            Assert.Equal(GlobalSettings.WeatherDetailUrl.ToString(), PageOpenedBy(() => Device.Tap("WeatherWidget")));
        }

        [Fact]
        public void Thermostat_ShowsItsStateAndAStepReachesTheServer()
        {
            Phone.SignIn();
            var home = Home();
            Assert.Matches("#RoomTemperature \"Nu \\d+,\\d°C\"", home);
            Assert.Matches("(Vandaag|Morgen) om \\d\\d:\\d\\d naar \\d+,\\d°C", home);
            // The shown set point, such as "20,5°", loses its degree sign and is parsed with the
            // Dutch decimal comma to 20.5.
            var before = double.Parse(Text(home, "SetPoint").TrimEnd('°'), new CultureInfo("nl-NL"));
            // Shown formats with one decimal and a comma, so Shown(21) gives `#SetPoint "21,0°"`.
            string Shown(double value) => "#SetPoint \"" + value.ToString("0.0", new CultureInfo("nl-NL")) + "°\"";

            Assert.Contains(Shown(before + 0.5), Tap("ThermostatUp"));
            // After the wait, the test goes to Usage and back through Home(), so the tab shows
            // again and reloads. The assertion then reads the set point after that reload, not
            // just the value the tap put on screen.
            Thread.Sleep(3000);
            Phone.Tab("Usage");
            Assert.Contains(Shown(before + 0.5), Home());

            // Stepping down returns the set point to where the test began, and the reload after it
            // must show that value again.
            Tap("ThermostatDown");
            Thread.Sleep(3000);
            Phone.Tab("Usage");
            Assert.Contains(Shown(before), Home());
        }

        [Fact]
        public void SmartPlug_SwitchesOffAndOnAtTheServer()
        {
            Phone.SignIn();
            // "[x]" marks a switch that is on and "[ ]" one that is off. The second tap below
            // turns the plug back on, as the test found it.
            Assert.Contains("Switch [x] \"Lamp woonkamer\"", Home());

            Tap("Lamp woonkamer");
            Phone.Tab("Usage");
            Assert.Contains("Switch [ ] \"Lamp woonkamer\"", Home());

            Tap("Lamp woonkamer");
            Phone.Tab("Usage");
            Assert.Contains("Switch [x] \"Lamp woonkamer\"", Home());
        }

        [Fact]
        public void SmartPlug_OfflineCannotBeSwitchedAndExplainsWhy()
        {
            Phone.SignIn();
            // "(disabled)" marks a switch that cannot be tapped. The explanation is reached by
            // tapping the offline label.
            Assert.Contains("Switch [ ] \"Wasmachine\" (disabled)", Home());

            var notice = Tap("Slimme stekker offline");

            Assert.Contains("dialog: Slimme stekker offline: De slimme stekker is niet bereikbaar.", notice);
            Assert.DoesNotContain("dialog: Slimme stekker offline", Answer("Sluiten"));
        }

        [Fact]
        public void LiveUsage_ShowsTheHouseholdsPowerNow()
        {
            Phone.SignIn();
            Phone.Tab("Home");
            // The wait lasts until the power figure appears, as whole watts with optional dot
            // thousands separators and an optional decimal comma, such as "350" or "1.234,5".
            var home = Phone.Until(s => Regex.IsMatch(s, "#LiveUsage \"[\\d.]+(,\\d)?\""));

            Assert.Contains("TextView \"Actueel verbruik\"", home);
            Assert.DoesNotContain("#LiveUsageUnlock", home);
        }

        [Fact]
        public void Tips_MoveToTheNextTipAndOpenTheTipsPage()
        {
            Phone.SignIn();
            var home = Home();
            var first = Text(home, "Tip");

            var after = Tap("Volgende tip");
            var next = Text(after, "Tip");
            var page = PageOpenedBy(() => Device.Tap("TipsContainer"));

            Assert.True(first.Length > 0 && next.Length > 0 && first != next, home + after);
            Assert.StartsWith("https://", page);
        }

        [Fact]
        public void Unlock_SignedOutGoesToTheAccountTab()
        {
            Phone.SignOut();
            var home = Home();
            // With no user signed in, the live usage widget shows the fixed figure 350.
            Assert.Contains("#LiveUsage \"350\"", home);

            var screen = Tap("ThermostatUnlock");

            Assert.Contains("[*Account]", screen);
            Assert.Contains("#AccountButton \"Inloggen\"", screen);
        }

        [Fact]
        public void Unlock_OpensThePageOfTheMissingProduct()
        {
            Phone.SignOut();
            // This second account is used because the Internet product is not linked to it, so its
            // unlock opens that product's page.
            Phone.SignIn("devries", "welkom02");
            Home();

            var product = Tap("ModemUnlock");

            Assert.Contains("== ProductView \"NOORDSTROOM Internet\"", product);
            Assert.Contains("#ProductName \"NOORDSTROOM Internet\"", product);
            Assert.Contains("Nog niet gekoppeld aan je account", product);
        }

        [Fact]
        public void ServiceError_ShowsTheNoticeFromTheServer()
        {
            // The maintenance server is a second server, started from a copy of the test data with
            // platformStatus set to "maintenance" and written to a temporary file.
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "server.json")));
            data["platformStatus"] = "maintenance";
            var file = Path.GetTempFileName();
            File.WriteAllText(file, data.ToJsonString());
            var maintenance = SmartHome.Stubs.EsbServer.Create(file, 0);
            maintenance.StartAsync().GetAwaiter().GetResult();
            var server = GlobalSettings.RestBaseUriPrd;
            // Signing in happens before the base address is swapped, so the sign-in itself goes to
            // the usual server.
            Phone.SignIn();
            try
            {
                // The scheme, host and port come from the maintenance server's first URL, while
                // the path and query are kept from the usual base address. Leaving for Usage and
                // coming back to Home makes the tab load against it.
                GlobalSettings.RestBaseUriPrd = new Uri(new Uri(maintenance.Urls.First()), server.PathAndQuery);
                Phone.Tab("Usage");
                Phone.Tab("Home");
                Phone.Until(screen => screen.Contains("#error_bar \"De service is in onderhoud. Probeer het later opnieuw.\""));
            }
            finally
            {
                // The finally block puts the address back, stops the server and deletes the
                // temporary file even when the wait fails, so later tests talk to the usual
                // server.
                GlobalSettings.RestBaseUriPrd = server;
                maintenance.StopAsync().GetAwaiter().GetResult();
                File.Delete(file);
            }

            Phone.SignOut();
            // Once signed out, the error bar must no longer be shown.
            Assert.DoesNotContain("#error_bar", Home());
        }

        #endregion

        #region Sign in and out

        [Fact]
        public void SignOut_AsksFirstAndOnlyThenSignsOut()
        {
            Phone.SignIn();

            var question = Tap("AccountButton");
            Assert.Contains("dialog: VELTRA account afmelden?", question);
            // "Aangemeld blijven" keeps the user signed in, so the account tab still shows
            // "Ingelogd als". Only the second question, answered with "Afmelden", signs out.
            Assert.Contains("\"Ingelogd als\"", Answer("Aangemeld blijven"));

            Tap("AccountButton");
            Assert.Contains("#AccountButton \"Inloggen\"", Answer("Afmelden"));
            Assert.Contains("Nog niet ingelogd", Home());
        }

        [Fact]
        public void ForgottenPassword_OpensThePasswordPage()
        {
            Phone.SignOut();
            Tap("AccountButton");

            Assert.Equal(GlobalSettings.ForgottenPasswordDeltaInsightUri.ToString(), PageOpenedBy(() => Device.Tap("Wachtwoord vergeten?")));
        }

        [Fact]
        public void Newcomer_PlaysTheVideoAndLeadsToLoginAndSignUp()
        {
            Phone.SignOut();

            var screen = Show<ActivationViewModel>();

            Assert.Contains("#videoView \"" + GlobalSettings.ObledexInsightsVideoUri + "\" (playing)", screen);
            Assert.DoesNotContain("#progressBarVideo", screen);
            Assert.Equal(GlobalSettings.SignUpDeltaInsightUri.ToString(), PageOpenedBy(() => Device.Tap("SignUpButton")));
            Assert.Contains("== LoginView", Tap("ActivationLoginButton"));
        }

        [Fact]
        public void AccountInfo_ShowsTheSignedInUser()
        {
            Phone.SignIn();

            var screen = Show<AccountInfoViewModel>();

            Assert.Contains("== AccountInfoView", screen);
            Assert.Contains("\"Piet Jansen\"", screen);
            Assert.Contains("\"p.jansen@example.nl\"", screen);
            Assert.Contains("Button \"Uitloggen\"", screen);
        }

        #endregion

        #region Usage tab

        [Fact]
        public void Usage_ShowsTodaysCostAndEnergyPerMeterProducerAndPlug()
        {
            Phone.SignIn();
            Phone.Tab("Usage");
            // The wait lasts until both the plug list and the gas line, such as "€ 1,23 | 4,5 m³",
            // have loaded.
            var usage = Phone.Until(s => s.Contains("\"Lamp woonkamer\"") && Regex.IsMatch(s, "\"€ \\d+,\\d\\d \\| \\d+,\\d m³\""));

            // Each regex requires the meter name, then "Vandaag", then cost and amount, with only
            // whitespace and "TextView" between them.
            Assert.Matches("\"Elektriciteit\"\\s+TextView \"Vandaag\"\\s+TextView \"€ \\d+,\\d\\d \\| \\d+,\\d kWh\"", usage);
            Assert.Matches("\"Gas\"\\s+TextView \"Vandaag\"\\s+TextView \"€ \\d+,\\d\\d \\| \\d+,\\d m³\"", usage);
            Assert.Contains("TextView \"Teruglevering\"", usage);
            Assert.DoesNotContain("#UsageBannerButton", usage);

            Assert.Contains("UsageHistoryView", Tap("Elektriciteit"));
        }

        [Fact]
        public void Usage_SignedOutShowsExamplesAndLeadsToSignIn()
        {
            Phone.SignOut();
            var usage = Phone.Tab("Usage");
            Assert.Contains("\"Koffiezetapparaat\"", usage);

            Assert.Contains("[*Account]", Tap("UsageBannerButton"));
        }

        [Fact]
        public void TargetUsage_ShowsThisMonthsTargetAgainstUsage()
        {
            // The expected goal is read from the first user's goals in the test data. Single
            // throws if the data holds no entry, or more than one, for this month.
            var goals = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "server.json")))["users"][0]["goals"]
                .AsArray().Single(g => (int)g["month"] == DateTime.Today.Month);
            Phone.SignIn();
            Phone.Tab("Usage");

            var usage = Phone.Until(s => s.Contains("\"" + (int)goals["electricity"] + " kWh\"") && s.Contains("\"" + (int)goals["gas"] + " m³\""));

            Assert.Contains("#target_usage_title \"Doelverbruik " + Month + " " + DateTime.Today.Year + "\"", usage);
            Assert.Contains("TextView \"Doel voor " + Month + "\"", usage);
            // This is today's day of the month with an "e", such as "Tot en met de 14e".
            Assert.Contains("TextView \"Tot en met de " + DateTime.Today.Day + "e\"", usage);
            Assert.Matches("\"Verbruikt tot nu\"\\s+TextView \"\\d+(,\\d)? kWh\"", usage);
            Assert.DoesNotContain("#TargetUsageUnlock", usage);
        }

        [Fact]
        public void TargetUsage_IsSetOnTheWebsiteAfterConfirming()
        {
            Phone.SignIn();
            Phone.Tab("Usage");
            Phone.Until(s => s.Contains("TextView \"Doel voor " + Month + "\""));

            Assert.Contains("dialog: Doelverbruik: Je stelt je doelverbruik in", Tap("Doel voor " + Month));
            // Cancelling the question opens no page, so PageOpenedBy gives null. Only "Naar de
            // website" opens the target page.
            Assert.Null(PageOpenedBy(() => Device.Answer("Annuleren")));

            Tap("Doel voor " + Month);
            Assert.Equal(GlobalSettings.TargetUsageEnergyUrl.ToString(), PageOpenedBy(() => Device.Answer("Naar de website")));
        }

        [Fact]
        public void TargetUsage_SignedOutIsLocked()
        {
            Phone.SignOut();
            Phone.Tab("Usage");

            var locked = Tap("TargetUsageUnlock");

            Assert.Contains("dialog: Doelverbruik: Log in met NOORDSTROOM Inzicht om een doelverbruik in te stellen.", locked);
            // The dialog is answered so the test ends with none open.
            Answer("OK");
        }

        #endregion

        #region Settings, More, Version, Devices

        [Fact]
        public void HomeSettings_HideAndShowAHomeWidget()
        {
            Phone.Tab("Home");
            var settings = Phone.Do(() => Device.Menu("menu_settings"));
            Assert.Contains("== HomeSettingsView", settings);
            Assert.Contains("Switch [x] \"Weer\"", settings);

            // The second tap in this test switches the widget back on, so later tests find the
            // weather widget on Home.
            Assert.Contains("Switch [ ] \"Weer\"", Tap("Weer"));
            Assert.DoesNotContain("#WeatherWidget", Home());

            Phone.Do(() => Device.Menu("menu_settings"));
            Tap("Weer");
            Assert.Contains("#WeatherWidget", Home());
        }

        [Fact]
        public void Help_OpensTheCustomerServicePage()
        {
            Phone.Tab("More");

            Assert.Equal(GlobalSettings.DeltaKnowledgeBasePage.ToString(), PageOpenedBy(() => Device.Tap("Klantenservice")));
        }

        [Fact]
        public void SettingsTab_ListsHelpAndInfoAndOpensThem()
        {
            Phone.Tab("Settings");

            Assert.Equal(GlobalSettings.DeltaKnowledgeBasePage.ToString(), PageOpenedBy(() => Device.Tap("Help")));
            Assert.Contains("== AppInfoView", Tap("Info"));
        }

        [Fact]
        public void Feedback_IsSentForTheSignedInUser()
        {
            Phone.SignIn();
            Phone.Tab("More");
            var version = Tap("Geef je mening");
            Assert.Contains("== VersionView", version);
            Assert.Contains("\"Versie 1.0.0\"", version);

            // The toast carries the signed-in user's name and e-mail address, in the form "Name
            // <address>".
            Assert.Contains("toast: Feedback: Piet Jansen <p.jansen@example.nl>", Tap("FeedbackButton"));
        }

        [Fact]
        public void About_ShowsTheAppAndItsVersion()
        {
            Phone.Tab("More");

            var about = Tap("Over Zenteq Slim Wonen");

            Assert.Contains("== AppInfoView", about);
            Assert.Contains("#AppVersion \"Versie 1.0.0\"", about);
            Assert.Contains("#houseImage", about);
        }

        [Fact]
        public void Offline_IsToldAndBackOnlineToo()
        {
            Phone.Tab("Devices");

            // The network state is changed inside Phone.Do, so the screen returned is the one
            // after the change. The offline dialog must be gone, and a toast shown, once the
            // network is up again.
            var offline = Phone.Do(() => Device.NetworkUp = false);
            Assert.Contains("dialog: Geen verbinding: Er is geen internetverbinding.", offline);

            var online = Phone.Do(() => Device.NetworkUp = true);
            Assert.DoesNotContain("dialog: Geen verbinding", online);
            Assert.Contains("toast: De internetverbinding is hersteld", online);
        }

        #endregion
    }
}
