/*
 * Drives navigation the way the platform does. A view model's command records a request with
 * Harness.Navigator, Shown takes the last one and checks its type, and Arrive builds the target
 * through MvvmCross's MvxViewModelLoader, so the request's parameter values must reach the
 * target's Init. Each test then compares what arrived with the source: the product, the order
 * total, the live value, the device group or the modem's MAC address. The last test builds every
 * view model the app registers or shows, with the parameters it is given, and reports all failures
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using SmartHome.Common.Enums;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels;
using SmartHome.ViewModels.Interfaces;
using Xunit;

namespace SmartHome.Tests
{
    /// <summary>
    /// Navigation as the platform does it: the request a view model shows is loaded with the
    /// view-model loader, and the values it carries must arrive in the target's Init.
    /// </summary>
    public class NavigationTests
    {
        private static IDataService Data => Harness.Resolve<IDataService>();

        /// <summary>
        /// Only the latest request counts, so call this right after the command that navigates and
        /// before any other navigation.
        /// </summary>
        private static MvxViewModelRequest Shown<T>()
        {
            var request = Harness.Navigator.Shown.Last();
            Assert.Equal(typeof(T), request.ViewModelType);
            return request;
        }

        /// <summary>
        /// The cast throws if the loader returns another type, which also fails the test.
        /// </summary>
        private static T Arrive<T>(MvxViewModelRequest request) where T : IMvxViewModel =>
            (T)new MvxViewModelLoader().LoadViewModel(request);

        [Fact]
        public async Task ProductGroup_SelectedItem_ArrivesInTheDetail()
        {
            Harness.StartApp();
            await Harness.SignIn();
            // The anonymous object's properties become the request's named parameters.
            var group = Harness.Load<ProductGroupViewModel>(new { productGroup = ProductGroup.WiFi });
            await group.Load();
            var product = group.Items.First(p => p.Attributes.Reference == "wifi-extender");

            // Selecting an item navigates to the detail, passing the product group and the item.
            group.ItemSelectedCommand.Execute(product);
            var request = Shown<ProductDetailViewModel>();
            var detail = Arrive<ProductDetailViewModel>(request);
            detail.Load();

            // Bundle values arrive as strings, so the enum is parsed back from its name.
            Assert.Equal(ProductGroup.WiFi, Enum.Parse<ProductGroup>(request.ParameterValues["productGroup"]));
            Assert.Equal(product.Id, detail.Item.Id);
            Assert.Equal("Wifi-versterker", detail.Title);
        }

        [Fact]
        public async Task ProductDetail_Order_BringsTheProductToTheConfirmation_WhichGetsAnOrderId()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var product = (await Data.GetAllProducts()).Products.First();
            // The product travels as JSON in the parameter named parameter, as the group screen
            // passes it.
            var detail = Harness.Load<ProductDetailViewModel>(new { parameter = JsonConvert.SerializeObject(product), productGroup = ProductGroup.WiFi });

            // Ordering shows the confirmation with one order line built from the product.
            detail.OrderCommand.Execute(null);
            var confirmation = Arrive<OrderConfirmationViewModel>(Shown<OrderConfirmationViewModel>());

            Assert.Equal(product.Id, confirmation.OrderLines.First().Id);
            // The total equals the single product's price including tax, compared to six decimal
            // places.
            Assert.Equal(product.Attributes.Price.PriceIncTax, confirmation.TotalPrice, 6);

            // Confirming runs in the background, so the test waits until a dialog appears.
            confirmation.ConfirmCommand.Execute(null);
            Harness.WaitFor(() => Harness.Dialogs.Shown.Any());
            // The message must end in a numeric order number.
            Assert.Matches(@"^Bestelling geplaatst: .* ordernummer is \d+\.$", Harness.Dialogs.Shown.Single());
        }

        [Fact]
        public async Task LiveUsage_History_StartsAtTheShownValue()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var live = Harness.Load<LiveUsageViewModel>();
            // Set before Initialize so the screen starts reading live values.
            live.IsEnabled = true;
            await live.Initialize();
            Harness.WaitFor(() => live.LiveUsage != null);
            // Pausing stops updates, so the value compared below cannot change after navigation.
            live.Pause();
            Assert.NotEqual(0m, live.LiveUsage);

            live.LiveUsageHistoryCommand.Execute(null);
            var history = Arrive<LiveUsageHistoryViewModel>(Shown<LiveUsageHistoryViewModel>());

            // The history opens with one item, the value the tile showed.
            Assert.Equal(live.LiveUsage, history.Items.Single().Value);
        }

        [Fact]
        public async Task UsageTile_ShowHistory_BringsTheDeviceGroupToTheHistory()
        {
            Harness.StartApp();
            await Harness.SignIn();
            // Consumed electricity is grouped, giving the tile a group device to pass on.
            var devices = await Data.GetAllDevices(energyTypesToGroupOn: new List<EnergyTypeGroupRequest>
            {
                new EnergyTypeGroupRequest { EnergyType = EnergyType.Electricity, IsProducer = false }
            });
            var tile = Harness.Load<UsageTileViewModel>();
            tile.Device = devices.Devices.Single(d => d.IsGroupOfDevices);

            tile.ShowUsageHistoryCommand.Execute(null);
            var history = Arrive<UsageHistoryViewModel>(Shown<UsageHistoryViewModel>());
            // A chart with data shows that the group's meter ids reached the history as well as
            // its name.
            await history.LoadChartModel(UsageChartChangeTriggerType.TimeInterval);

            Assert.Equal(tile.Device.Attributes.Name, history.Device.Attributes.Name);
            Assert.True(history.Device.IsGroupOfDevices);
            Assert.Equal(tile.Device.DeviceIdsInGroup, history.Device.DeviceIdsInGroup);
            Assert.NotEmpty(history.ChartModel.Data);
        }

        [Fact]
        public async Task ModemSsids_OrderHardware_OpensTheWifiProductGroup()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var modem = Harness.Load<ModemViewModel>();
            await modem.Initialize();
            // Initialize loads the modem in the background; the commands need that data, so the
            // test waits until IsBusy clears.
            Harness.WaitFor(() => !modem.IsBusy);
            modem.ShowModemSsidsCommand.Execute(null);
            // Showing the SSIDs is asynchronous, so the request is awaited before Shown reads it.
            Harness.WaitFor(() => Harness.Navigator.Shown.Any());
            var ssids = Arrive<ModemSsidsViewModel>(Shown<ModemSsidsViewModel>());
            // The modem's two SSIDs arrive through their serialized list.
            Assert.Equal(2, ssids.ModemSsids.Ssids.Count);

            // Ordering hardware opens the Wi-Fi product group, which holds two products.
            ssids.OrderHardwareCommand.Execute(null);
            var request = Shown<ProductGroupViewModel>();
            var group = Arrive<ProductGroupViewModel>(request);
            await group.Load();

            Assert.Equal(ProductGroup.WiFi, Enum.Parse<ProductGroup>(request.ParameterValues["productGroup"]));
            Assert.Equal(2, group.Items.Count);
            Assert.Equal("Wifi", group.Title);
        }

        [Fact]
        public async Task ModemBlock_BringsTheModemToTheBlockingAndClientScreens()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var modem = Harness.Load<ModemViewModel>();
            await modem.Initialize();
            Harness.WaitFor(() => !modem.IsBusy);
            // Read straight from the server, so both screens below are compared with the modem's
            // own MAC address.
            var mac = (await Data.GetMainModem()).Attributes.MacAddress;

            modem.ShowModemBlockCommand.Execute(null);
            Harness.WaitFor(() => Harness.Navigator.Shown.Any());
            var blocking = Arrive<InternetControlViewModel>(Shown<InternetControlViewModel>());
            // Adding a blocked client opens the client picker, which must receive the same MAC
            // address.
            blocking.AddCommand.Execute(null);
            var clients = Arrive<ModemClientSelectionViewModel>(Shown<ModemClientSelectionViewModel>());

            Assert.Equal(mac, blocking.ModemMacAddress);
            Assert.Equal(mac, clients.ModemMacAddress);
        }

        [Fact]
        public async Task EveryViewModelTheAppRegistersOrShows_IsBuiltByTheLoader()
        {
            Harness.StartApp();
            await Harness.SignIn();
            var thermostat = await Data.GetMainThermostat();
            // A smart meter supplies the device the usage history parameters carry.
            var meter = (await Data.GetAllDevices()).Devices.First(d => d.IsSmartMeter);
            var mac = (await Data.GetMainModem()).Attributes.MacAddress;
            var state = await Data.GetModemState(mac);
            var product = JsonConvert.SerializeObject((await Data.GetAllProducts()).Products.First());
            // An empty JSON array of grouped ids means a single device, not a group.
            var usage = new UsageHistoryParameter { SerializedDevice = JsonConvert.SerializeObject(meter), GroupedDeviceIdsAsString = "[]" };
            // Each entry pairs a view model type, or the interface it is registered under, with
            // the parameters it is given: null, a parameter class, an anonymous object, or the
            // string dictionary the platform's views pass.
            var screens = new (Type Type, object Parameters)[]
            {
                // the app start and its tabs
                (typeof(TabBarViewModel), null), (typeof(HomeViewModel), null), (typeof(ActivitiesViewModel), null),
                (typeof(UsageViewModel), null), (typeof(DevicesViewModel), null), (typeof(FeedbackViewModel), null),
                (typeof(SettingsViewModel), null), (typeof(AccountViewModel), null), (typeof(MoreViewModel), null),
                // registered in App.RegisterViewModels
                (typeof(IActivitiesViewModel), null), (typeof(ISettingsViewModel), null), (typeof(IDevicesViewModel), null),
                (typeof(IUsageViewModel), null), (typeof(IUsageTileViewModel), null), (typeof(IUsageHistoryViewModel), usage),
                (typeof(IThermostatUsageHistoryViewModel), new ThermostatUsageHistoryParameter { SerializedThermostat = JsonConvert.SerializeObject(thermostat) }),
                (typeof(ILoginViewModel), null), (typeof(IActivationViewModel), null),
                (typeof(IModemAdvicesViewModel), new ModemAdvicesPerCategoryParameter
                {
                    ModemMacAddress = mac,
                    SerializedListOfModemAdviceCategories = JsonConvert.SerializeObject(state.Attributes.RouterAndClientAdvicesPerCategory),
                }),
                (typeof(IModemAdviceCategoryViewModel), null),
                // shown by the view models, with the parameters they pass
                (typeof(LoginViewModel), null), (typeof(ProductViewModel), new ProductParameter { ProductId = 1001 }),
                (typeof(UsageHistoryViewModel), usage), (typeof(LiveUsageHistoryViewModel), new SingleValueParameter<double>(350)),
                (typeof(ThermostatUsageHistoryViewModel), new ThermostatUsageHistoryParameter { SerializedThermostat = JsonConvert.SerializeObject(thermostat) }),
                (typeof(ModemSsidsViewModel), new ModemSsidsParameter { ModemMacAddress = mac, SerializedListOfSsids = JsonConvert.SerializeObject(state.Attributes.Ssids) }),
                (typeof(ModemAdvicesViewModel), new ModemAdvicesPerCategoryParameter { ModemMacAddress = mac, SerializedListOfModemAdviceCategories = "[]" }),
                (typeof(InternetControlViewModel), new { MacAddress = mac, PopupMenuRequested = true }),
                (typeof(ModemClientSelectionViewModel), new { modemMacAddress = mac, isBlackListSelector = false }),
                (typeof(ProductGroupViewModel), new { productGroup = ProductGroup.WiFi }),
                (typeof(ProductDetailViewModel), new { parameter = product, productGroup = ProductGroup.WiFi }),
                (typeof(OrderConfirmationViewModel), new { parameter = product }),
                (typeof(HomeSettingsViewModel), null), (typeof(AboutViewModel), null),
                // shown by the platform's views (tab pages and the account info screen)
                (typeof(ModemSsidViewModel), new Dictionary<string, string>
                {
                    ["ModemSsidKey"] = JsonConvert.SerializeObject(state.Attributes.Ssids[0].Clients),
                    ["ModemSsidPageTitleKey"] = state.Attributes.Ssids[0].Name,
                }),
                (typeof(ActivityFeedViewModel), new Dictionary<string, string> { ["ActivityFeedKey"] = "[]", ["ActivityFeedTitleKey"] = "Nieuws" }),
                (typeof(AccountInfoViewModel), null),
            };

            // Failures are collected rather than thrown so that one run lists every screen the
            // loader cannot build.
            var failures = new List<string>();
            foreach (var screen in screens)
            {
                try
                {
                    // ToSimplePropertyDictionary turns the parameters into the string values a
                    // bundle carries, as a navigation request would.
                    var request = new MvxViewModelRequest(screen.Type, new MvxBundle(MvxBundle.ToSimplePropertyDictionary(screen.Parameters)), null, null);
                    Assert.IsAssignableFrom(screen.Type, new MvxViewModelLoader().LoadViewModel(request));
                }
                catch (Exception e)
                {
                    // GetBaseException gives the innermost exception, which names the cause when
                    // the failure is wrapped.
                    failures.Add($"{screen.Type.Name}: {e.GetBaseException().GetType().Name} {e.GetBaseException().Message}");
                }
            }

            // The message lists each failing type with its exception type and message.
            Assert.Empty(failures);
        }
    }
}
