/*
 * Drives the view models the way their screens do, against the server data Harness.StartApp loads,
 * and checks dialogs, navigation and server state. Commands that run in the background are
 * followed by Harness.WaitFor on IsBusy or on a server value. Server reads inside those waits go
 * through Server, which blocks on a separate thread. Small loaders such as TryLogin,
 * LoadThermostat, LoadPlug and LoadModem bring a screen to a known state first. The tests cover
 * sign-in, thermostat steps and limits, smart plug switching, target usage, the modem tile and its
 * screens, and the usage history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels;
using Xunit;

namespace SmartHome.Tests
{
    /// <summary>The view models' rules, driven as the screens drive them, against the stand-in server.</summary>
    public class ViewModelTests
    {
        /// <summary>
        /// Resolved on each use, so every test sees the services of its own StartApp.
        /// </summary>
        private static IAuthenticationService Auth => Harness.Resolve<IAuthenticationService>();
        private static IDataService Data => Harness.Resolve<IDataService>();

        /// <summary>
        /// An empty resource name reads the general resource, as the screens do.
        /// </summary>
        private static string Text(string type, string name) => App.LocalizationProvider.GetText("", type, name);

        /// <summary>A server read off the test's thread, for use inside Harness.WaitFor.</summary>
        private static T Server<T>(Func<Task<T>> read) => Task.Run(read).GetAwaiter().GetResult();

        /// <summary>
        /// The terms are already accepted, so only the name and password decide the result.
        /// </summary>
        private static async Task<LoginViewModel> TryLogin(string user, string password)
        {
            var login = Harness.Load<LoginViewModel>();
            login.AgreeWithTerms = true;
            login.UserName = user;
            login.Password = password;
            await login.Login();
            return login;
        }

        // ---- J02 sign in ----

        [Fact]
        public async Task Login_IncompleteOrEmailName_IsRefusedBeforeTheServer()
        {
            // Each refused attempt shows one dialog, recorded as title, colon and message.
            Harness.StartApp();
            var invalid = Text("LoginViewModel", "InvalidLoginTitle") + ": " + Text("LoginViewModel", "InvalidLogin");

            await TryLogin("", "welkom01");
            await TryLogin("jansen", "");
            // An email-style name is refused with the old-login notice instead of the
            // invalid-login text.
            await TryLogin("p.jansen@example.nl", "welkom01");

            Assert.Equal(new[] { invalid, invalid, "Let op: " + Text("LoginViewModel", "OldLogin") }, Harness.Dialogs.Shown);
            Assert.False(Auth.IsAuthenticatedForDELTA);
            // No attempt reaches the server or closes the screen.
            Assert.Empty(Harness.Navigator.Closed);
        }

        [Fact]
        public async Task Login_WrongPassword_AlertsAndStaysSignedOut()
        {
            Harness.StartApp();

            // The server refuses the password; the screen shows the invalid-login alert and stays
            // open.
            var login = await TryLogin("jansen", "fout");

            Assert.Equal(Text("LoginViewModel", "InvalidLoginTitle") + ": " + Text("LoginViewModel", "InvalidLogin"), Harness.Dialogs.Shown.Single());
            Assert.False(Auth.IsAuthenticatedForDELTA);
            Assert.DoesNotContain(login, Harness.Navigator.Closed);
        }

        [Fact]
        public void Login_RightPassword_SignsInAndClosesOnlyAfterTheTermsAreAccepted()
        {
            // The terms are not accepted here, so each login first asks about them.
            Harness.StartApp();
            var login = Harness.Load<LoginViewModel>();
            login.UserName = "jansen";
            login.Password = "welkom01";

            // Declining the question stops the login before the server is called.
            Harness.Dialogs.Answer = false;
            login.LoginCommand.Execute(null);
            Assert.Single(Harness.Dialogs.Shown);
            Assert.False(Auth.IsAuthenticatedForDELTA);

            Harness.Dialogs.Answer = true;
            // Accepting lets the login run in the background; the screen closes once sign-in has
            // finished.
            login.LoginCommand.Execute(null);
            Harness.WaitFor(() => Harness.Navigator.Closed.Contains(login));

            Assert.True(Auth.IsAuthenticatedForDELTA);
            // Two dialogs, both questions about the terms and no error alert.
            Assert.Equal(2, Harness.Dialogs.Shown.Count);
            Assert.All(Harness.Dialogs.Shown, shown => Assert.StartsWith("? ", shown));
        }

        // ---- J12/J13 thermostat ----

        private static async Task<ThermostatViewModel> LoadThermostat(double serverSetPoint)
        {
            // The server gets a known setpoint before the screen loads; the wait ensures the
            // screen shows it and has finished loading.
            Assert.True(await Data.SetThermostatState("3001", serverSetPoint));
            var thermostat = Harness.Load<ThermostatViewModel>();
            await thermostat.Initialize();
            Harness.WaitFor(() => thermostat.SetPoint == serverSetPoint && !thermostat.IsBusy);
            return thermostat;
        }

        /// <summary>
        /// Used inside WaitFor, whose condition is synchronous, hence the Server helper.
        /// </summary>
        private static double? ServerSetPoint() => Server(() => Data.GetThermostatState("3001")).Attributes.SetPoint;

        [Fact]
        public async Task ThermostatSteps_MoveByTheDelta_AndReachTheServerAfterThePause()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var thermostat = await LoadThermostat(20);
            var delta = GlobalSettings.ThermostatDefaultTemperatureDelta;

            // Up, up, down nets one delta on screen.
            thermostat.TemperatureUpCommand.Execute(null);
            thermostat.TemperatureUpCommand.Execute(null);
            thermostat.TemperatureDownCommand.Execute(null);

            Assert.Equal(20 + delta, thermostat.SetPoint);
            // Steps are held back, so the server still has 20 right after them.
            Assert.Equal(20, ServerSetPoint());
            // After the pause only the final value is sent.
            Harness.WaitFor(() => ServerSetPoint() == 20 + delta);
            Harness.WaitFor(() => !thermostat.IsBusy);
            Assert.Equal(20 + delta, thermostat.SetPoint);
        }

        [Fact]
        public async Task ThermostatSteps_StopAtTheThermostatsLimits()
        {
            Harness.StartApp();
            await Harness.SignIn();
            // 30 is this thermostat's upper limit, so the next step up is clamped.
            var thermostat = await LoadThermostat(30);
            var limits = thermostat.Thermostat.Attributes;
            Assert.Equal(30, limits.UpperLimit);

            thermostat.TemperatureUpCommand.Execute(null);
            Assert.Equal(limits.UpperLimit, thermostat.SetPoint);

            // Sixty steps go past the lower limit, which holds the value.
            for (var i = 0; i < 60; i++)
                thermostat.TemperatureDownCommand.Execute(null);
            Assert.Equal(limits.LowerLimit, thermostat.SetPoint);

            // The server ends at the clamped lower limit, not below it.
            Harness.WaitFor(() => ServerSetPoint() == limits.LowerLimit);
            Harness.WaitFor(() => !thermostat.IsBusy);
        }

        // ---- J15/J16 smart plugs ----

        private static async Task<SmartPlugViewModel> LoadPlug(string id)
        {
            var plugs = Harness.Load<SmartPlugCollectionViewModel>();
            await plugs.Initialize();
            // A signed-in user with plugs sees an unlocked list.
            Assert.False(plugs.IsLocked);
            return (SmartPlugViewModel)plugs.SmartPlugsCollection.Single(p => p.SmartPlug.Id == id);
        }

        private static bool ServerSwitchedOn(string id) => Server(() => Data.GetDeviceState(id)).Attributes.IsSwitchedOn;

        [Fact]
        public async Task SmartPlugSwitch_ChangesTheOnlinePlugOnTheServer()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var plug = await LoadPlug("2001");
            var wasOn = plug.IsSwitchedOn;

            // Switches to the opposite state and back, so the plug ends as it was found.
            foreach (var wanted in new[] { !wasOn, wasOn })
            {
                plug.ToggleSwitchCommand.Execute(null);
                // Each switch waits until the server call finishes, then checks the screen and the
                // server.
                Harness.WaitFor(() => !plug.IsBusy);
                Assert.Equal(wanted, plug.IsSwitchedOn);
                Assert.Equal(wanted, ServerSwitchedOn("2001"));
            }
        }

        [Fact]
        public async Task SmartPlugSwitch_OfflinePlug_KeepsItsStateAndExplainsWhy()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var plug = await LoadPlug("2002");

            // An offline plug answers at once with a dialog; nothing goes to the server and the
            // screen never turns busy.
            plug.ToggleSwitchCommand.Execute(null);

            Assert.False(plug.IsSwitchedOn);
            Assert.False(plug.IsBusy);
            Assert.False(ServerSwitchedOn("2002"));
            Assert.Equal(Text("SmartPlugViewModel", "SmartPlugOffline") + ": " + Text("SmartPlugViewModel", "SmartPlugOfflineInformation"),
                Harness.Dialogs.Shown.Single());
        }

        [Fact]
        public async Task SmartPlugSwitch_RefusedByTheServer_RestoresThePlugsState()
        {
            Harness.StartApp();
            await Harness.SignIn();
            // The list showed the plug online; it has gone offline since, so the server refuses.
            var device = (await Data.GetSmartPlugs()).Single(d => d.Id == "2002");
            // Marked online on this copy only, so the screen tries the switch that the server then
            // refuses.
            device.Attributes.IsOnline = true;
            var plug = Harness.Load<SmartPlugViewModel>();
            plug.SmartPlug = device;
            var shown = new List<bool>();
            // Records each value shown; the lock guards against changes raised from another
            // thread.
            plug.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SmartPlugViewModel.IsSwitchedOn))
                    lock (shown) shown.Add(plug.IsSwitchedOn);
            };

            plug.ToggleSwitchCommand.Execute(null);
            Harness.WaitFor(() => !plug.IsBusy);

            // The switch shows on at first, before the server answers.
            Assert.True(shown.First());
            // After the refusal the plug is shown off again and marked offline, matching the
            // server.
            Assert.False(plug.IsSwitchedOn);
            Assert.False(plug.IsOnline);
            Assert.False(ServerSwitchedOn("2002"));
        }

        // ---- J32 target usage ----

        [Fact]
        public async Task TargetUsage_ProratesTheMonthsGoalByTheDaysPassed()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var goals = await Data.GetGoalUsage();
            var thisMonth = goals.Single(g => g.Attributes.Month == DateTime.Today.Month).Attributes;
            // The share of the month passed, counting today; on day 15 of a 30-day month it is
            // 0.5, so a monthly goal of 200 gives 100 until today.
            var share = (double)DateTime.Today.Day / DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);
            var cases = new[]
            {
                (Type: EnergyType.Electricity, Month: (double)thisMonth.Electricity, Year: goals.Sum(g => (double)g.Attributes.Electricity)),
                (Type: EnergyType.Gas, Month: (double)thisMonth.Gas, Year: goals.Sum(g => (double)g.Attributes.Gas)),
            };

            foreach (var goal in cases)
            {
                var target = new TargetUsageItemViewModel(Data, goal.Type);
                target.Load();
                Harness.WaitFor(() => !target.IsBusy);

                Assert.True(target.HasPlan);
                Assert.Equal(goal.Month, target.TargetMonth);
                Assert.Equal(goal.Year, target.TargetYear);
                Assert.Equal(goal.Month * share, target.TargetMonthTillToday, 6);
                // Below target means the usage so far does not exceed the prorated target.
                Assert.Equal(target.TargetMonthTillToday >= target.UsageMonthTillToday, target.IsBelowTargetMonth);
            }
        }

        [Fact]
        public async Task TargetUsage_WithoutAGoalForThisMonth_TargetsNothingThisMonth()
        {
            // Copies the server data without this month's goal into a temporary file and starts
            // the app on it.
            var data = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Data", "server.json")));
            var goals = data["users"][0]["goals"].AsArray();
            goals.Remove(goals.Single(g => (int)g["month"] == DateTime.Today.Month));
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, data.ToJsonString());
            Harness.StartApp(file);
            await Harness.SignIn();

            var target = new TargetUsageItemViewModel(Data, EnergyType.Gas);
            target.Load();
            // The wait also requires a plan, because the year's goals still exist.
            Harness.WaitFor(() => !target.IsBusy && target.HasPlan);

            // Without a goal this month the target is zero, and the year sums the remaining
            // months.
            Assert.Equal(0, target.TargetMonth);
            Assert.Equal(goals.Sum(g => (double)g["gas"]), target.TargetYear);
        }

        // ---- J20 modem tile ----

        private static async Task<ModemViewModel> LoadModem()
        {
            var modem = Harness.Load<ModemViewModel>();
            await modem.Initialize();
            // The tile loads in the background; the counts are read only after IsBusy clears.
            Harness.WaitFor(() => !modem.IsBusy);
            return modem;
        }

        [Fact]
        public async Task ModemTile_CountsActiveClientsAdviceCategoriesAndBlockedClients()
        {
            Harness.StartApp();
            await Harness.SignIn();

            var modem = await LoadModem();

            // jansen: 3 + 1 active clients on the two SSIDs; advice in channels, firewall and
            // (from iPhone Piet) clients; one blocked client with blocking on.
            Assert.False(modem.IsLocked);
            // Texts are formatted with their counts in Dutch, as the resources give them.
            Assert.Equal("4 apparaten verbonden", modem.WifiStatusText);
            Assert.Equal("3 adviezen", modem.RouterStatusText);
            Assert.Equal("1 apparaat geblokkeerd", modem.BlockStatusText);
        }

        [Fact]
        public async Task ModemTile_WithoutInternet_IsALockedTeaserThatOpensNothing()
        {
            Harness.StartApp();
            // This user has no internet product, so the modem is a locked teaser.
            await Harness.SignIn("devries", "welkom02");

            var modem = await LoadModem();
            // All three commands must do nothing: no navigation and no dialog.
            modem.ShowModemSsidsCommand.Execute(null);
            modem.ShowModemBlockCommand.Execute(null);
            modem.ShowModemAdviceCommand.Execute(null);

            Assert.True(modem.IsLocked);
            Assert.True(modem.Modem.Attributes.IsTeaser);
            Assert.Empty(Harness.Navigator.Shown);
            Assert.Empty(Harness.Dialogs.Shown);
        }

        // ---- J21/J22 Wi-Fi networks and modem advice, refreshed ----

        [Fact]
        public async Task ModemScreens_Refresh_TellTheViewOfTheFilledLists()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var mac = (await Data.GetMainModem()).Attributes.MacAddress;
            // Both screens start with empty lists, so only the refresh can fill them.
            var advices = Harness.Load<ModemAdvicesViewModel>(new ModemAdvicesPerCategoryParameter { ModemMacAddress = mac, SerializedListOfModemAdviceCategories = "[]" });
            var network = Harness.Load<ModemSsidViewModel>(new Dictionary<string, string> { ["ModemSsidPageTitleKey"] = "Jansen-Thuis" });
            // The network screen needs its parent for the SSID list and the MAC address used when
            // refreshing.
            network.ParentViewModel = Harness.Load<ModemSsidsViewModel>(new ModemSsidsParameter { ModemMacAddress = mac, SerializedListOfSsids = "[]" });
            var told = new List<string>();
            // Each change is logged with the list's count at that moment, showing that the list
            // was filled before the view was told.
            advices.PropertyChanged += (sender, e) => told.Add(e.PropertyName + "=" + advices.AdviceCategories.Count);
            network.PropertyChanged += (sender, e) => told.Add(e.PropertyName + "=" + network.SsidClients.Count);

            // The screens refresh one at a time, so their changes appear in this order.
            foreach (var screen in new BaseViewModel[] { advices, network })
            {
                screen.RefreshCommand.Execute(null);
                Harness.WaitFor(() => !screen.IsRefreshing && !screen.IsBusy);
            }

            // channels, firewall and clients have advice; three clients use Jansen-Thuis
            Assert.Equal(new[] { "AdviceCategories=3", "PageDescription=3", "SsidClients=3", "SsidHasConnectedClients=3", "PageDescription=3" },
                told.Where(t => !t.StartsWith("Is")));
        }

        // ---- J34 usage history ----

        [Fact]
        public async Task UsageHistory_AsksTheRangeOfEachIntervalUpToTomorrow()
        {
            // A server with three years of readings, so no range is cut short by the history.
            Harness.StartApp("history.json");
            await Harness.SignIn();
            var meter = (await Data.GetAllDevices()).Devices.Single(d => d.Id == "1001");
            var history = Harness.Load<UsageHistoryViewModel>(new UsageHistoryParameter
            {
                SerializedDevice = JsonConvert.SerializeObject(meter),
                GroupedDeviceIdsAsString = "[]",
            });
            var today = DateTime.Today;
            // Month ranges start on the first day of the month this many years back.
            var threeYearsAgo = today.AddYears(-GlobalSettings.ChartTimePeriodMonthsDefaultNumberOfYears);
            var from = new Dictionary<UsageTimeInterval, DateTime>
            {
                [UsageTimeInterval.Quarter] = today.AddDays(-GlobalSettings.ChartTimePeriodQuarterDefaultNumberOfDays),
                [UsageTimeInterval.Hour] = today.AddDays(-GlobalSettings.ChartTimePeriodHourDefaultNumberOfDays),
                [UsageTimeInterval.Day] = today.AddMonths(-GlobalSettings.ChartTimePeriodDayDefaultNumberOfMonths),
                [UsageTimeInterval.Month] = new DateTime(threeYearsAgo.Year, threeYearsAgo.Month, 1),
            };

            foreach (var range in from)
            {
                // Counts the server's buckets for the interval up to tomorrow, so today's readings
                // are included.
                async Task<int> Buckets() => (await Data.GetOneDeviceUsage("1001", range.Key, range.Value, today.AddDays(1))).DeviceUsages.Count;
                // The interval is chosen as the screen's picker offers it.
                history.SelectedTimeInterval = history.TimeIntervals.Single(i => (UsageTimeInterval)i.Value == range.Key);

                // The bucket count is read before and after loading, so a bucket that starts
                // during the load still falls within the range.
                var before = await Buckets();
                await history.LoadChartModel(UsageChartChangeTriggerType.TimeInterval);
                var after = await Buckets();

                // The chart must have one point per bucket the server returns for the requested
                // range.
                Assert.InRange(history.ChartModel.Data.Count, before, after);
            }
        }

        [Fact]
        public async Task UsageHistory_OfAMeterWithoutAUnit_IsShownInEuro()
        {
            Harness.StartApp();
            await Harness.SignIn();
            // kWh is chosen, but the meter below has no energy type, so it has no unit to show it
            // in.
            SmartHome.Helpers.Settings.ChartSelectedUnitOfMeasure = UsageUnitOfMeasure.kWh;
            var meter = new Models.Device.Device { Id = "1001", Attributes = new Models.Device.DeviceAttributes { DeviceType = DeviceType.SmartMeter } };
            var history = Harness.Load<UsageHistoryViewModel>(new UsageHistoryParameter { SerializedDevice = JsonConvert.SerializeObject(meter), GroupedDeviceIdsAsString = "[]" });

            await history.LoadChartModel(UsageChartChangeTriggerType.TimeInterval);

            // The screen falls back to Euro instead of the stored unit and still loads data.
            Assert.Equal(UsageUnitOfMeasure.Euro, history.SelectedUnitOfMeasure.Value);
            Assert.NotEmpty(history.ChartModel.Data);
        }
    }
}
