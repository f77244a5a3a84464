/*
 * Checks the core services as app start registers them, against the server data Harness.StartApp
 * loads; some tests pass it another data file to set up token expiry or a maintenance error.
 * Sign-in is checked for the platforms it grants, a token close to expiry must be renewed before a
 * data call, and REST errors must reach both the returned model and the messenger. The last tests
 * cover smart plug switching, the RSS feed's month grouping and text lookup through the resource
 * files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Device;
using SmartHome.Services.Implementation;
using SmartHome.Services.Interface;
using Xunit;

namespace SmartHome.Tests
{
    /// <summary>The core services against the stand-in server, as App.Initialize wires them.</summary>
    public class ServiceTests
    {
        private static IAuthenticationService Auth => Harness.Resolve<IAuthenticationService>();
        private static IDataService Data => Harness.Resolve<IDataService>();

        /// <summary>
        /// StartApp alone must register these services, before anyone signs in.
        /// </summary>
        [Fact]
        public void Initialize_RegistersEveryService()
        {
            Harness.StartApp();
            Assert.NotNull(Harness.Resolve<IRestService>());
            Assert.NotNull(Harness.Resolve<IRssService>());
            Assert.NotNull(Harness.Resolve<IWeatherService>());
            Assert.NotNull(Harness.Resolve<IProductService>());
            Assert.NotNull(Harness.Resolve<Services.Implementation.IThermostatChartService>());
            Assert.NotNull(Harness.Resolve<IChartService>());
            Assert.NotNull(Harness.Resolve<MvvmCross.Core.ViewModels.IMvxAppStart>());
        }

        [Fact]
        public async Task SignIn_ChecksPasswordAndStoresTheProfiles()
        {
            Harness.StartApp();
            // A wrong password returns false and leaves every flag as it was.
            Assert.False(await Auth.LoginAsync(LoginPlatform.DeltaSSO, "jansen", "fout"));
            Assert.False(Auth.IsAuthenticatedForDELTA);

            await Harness.SignIn();

            // One sign-in grants three of the platforms; the lighting platform needs its own
            // stored account.
            Assert.True(Auth.IsAuthenticatedForDELTA);
            Assert.True(Auth.IsAuthenticatedForInsight);
            Assert.True(Auth.IsAuthenticatedForInternet);
            Assert.False(Auth.IsAuthenticatedForPhilips);
            // The lighting platform's account is stored beside the main one.
            await Harness.Resolve<IAccountStoreService>().SaveAsync(new Xamarin.Auth.Account { Username = "jansen" }, LoginPlatform.PhilipsHue.ToString());
            // The flag follows the account store rather than the sign-in.
            Assert.True(Auth.IsAuthenticatedForPhilips);
        }

        [Fact]
        public async Task ExpiringToken_IsRefreshedBeforeTheCall()
        {
            // This data file issues tokens that are close to expiry, so the next data call has to
            // renew the token first.
            Harness.StartApp("shortlived.json");
            await Harness.SignIn();
            var first = Auth.AuthenticationToken.AccessToken;

            var profile = await Data.GetAccountProfiles();

            Assert.NotNull(profile);
            // A new access token shows the renewal happened, and the call still returned a
            // profile.
            Assert.NotEqual(first, Auth.AuthenticationToken.AccessToken);
        }

        [Fact]
        public async Task RestErrors_ReachTheMessengerAndTheModel()
        {
            // This data file answers device requests with the maintenance error.
            Harness.StartApp("maintenance.json");
            var errors = new List<ServiceErrorMessage>();
            // MvvmCross messenger subscriptions are weak by default and end when their token is
            // collected, so the token is kept alive until the end.
            var token = Harness.Resolve<IMvxMessenger>().Subscribe<ServiceErrorMessage>(errors.Add);
            await Harness.SignIn();

            var devices = await Harness.Resolve<IRestService>().GetData<DeviceList>(RestRequestType.AllDevices);

            // The error shows on the model returned as well as on the messenger.
            Assert.True(devices.HasError);
            Assert.Equal(ErrorConstants.ESB.FpInMaintenanceCode, errors.Last().EsbExceptions.Single().Code);
            // The maintenance code also sets a global flag, after which the profile read gives
            // null.
            Assert.True(GlobalSettings.FpPlatformIsUnavailable);
            Assert.Null(await Data.GetSyreLinProfile());
            GC.KeepAlive(token);
        }

        [Fact]
        public async Task WithoutToken_TheServerRefusesAndNothingIsLoaded()
        {
            Harness.StartApp();
            var devices = await Harness.Resolve<IRestService>().GetData<DeviceList>(RestRequestType.AllDevices);
            Assert.True(devices.HasError);
            // A refused call still returns a list, empty rather than null.
            Assert.Empty(devices.Devices);
        }

        [Fact]
        public async Task SmartPlugSwitch_OnlyWhenOnline()
        {
            Harness.StartApp();
            await Harness.SignIn();

            Assert.True(await Data.SetSmartPlugState("2001", false));
            Assert.False((await Data.GetDeviceState("2001")).Attributes.IsSwitchedOn);
            Assert.True(await Data.SetSmartPlugState("2001", true));
            Assert.True((await Data.GetDeviceState("2001")).Attributes.IsSwitchedOn);
            // Plug 2002 is offline, so the server refuses to switch it.
            Assert.False(await Data.SetSmartPlugState("2002", true));
        }

        [Fact]
        public void RssFeed_GroupsNewsByMonth()
        {
            Harness.StartApp();
            var feed = Harness.Resolve<IRssService>().GetRssFeed(GlobalSettings.ActivitiesRssFeedUrl.ToString());

            // The feed file holds six items.
            Assert.Equal(6, feed.FeedItems.Count);
            var months = feed.DistinctYearMonths;
            // Keys are year-month strings in ascending order, one per month that has items.
            Assert.Equal(feed.FeedItems.Select(i => i.PublishedDate.ToString("yyyy-MM")).Distinct().OrderBy(k => k), months.Keys);
            // The months' items add up to six, so every item is in exactly one month.
            Assert.Equal(6, months.Keys.Sum(k => feed.GetItemsForYearMonth(k).Count));
        }

        [Fact]
        public void Texts_ComeFromTheResourcesWithAndWithoutArguments()
        {
            Harness.StartApp();
            var texts = Harness.Resolve<IMvxTextProvider>();
            // App start sets the culture, and texts with arguments are formatted in it.
            Assert.Equal("nl-NL", App.Culture.Name);
            Assert.Equal("3 apparaten verbonden", texts.GetText("", "Enum", "ModemWifiStatus.ConnectedDevices", 3));
            // An empty resource name reads the same text as the general resource.
            Assert.Equal(texts.GetText("", "General", "Unknown"), texts.GetText(StaticResources.GeneralResourceName, "General", "Unknown"));
            Assert.Null(texts.GetText("", "General", "NoSuchKey"));
            // A missing key gives null from the provider, but App.Translate throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => App.Translate("General", "NoSuchKey"));
        }
    }
}
