/*
 * Checks rules that live in the model classes: a token's issue time surviving JSON, tips enabled
 * by the signed-in user's products, meters joined by energy type, Wi-Fi advice counts and the
 * envelopes the data service parses. Tests that need server data call Harness.StartApp and sign in
 * first. The tip test calls StartApp again before signing in as a second user, so both users'
 * products are checked in one test. The pure model tests build their objects from inline JSON or
 * XML and need no app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using SmartHome.Models.Authentication;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Modem;
using SmartHome.Models.Tips;
using SmartHome.Services.Interface;
using Xunit;

namespace SmartHome.Tests
{
    /// <summary>The rules the models carry, on the data the stand-in server answers.</summary>
    public class ModelTests
    {
        /// <summary>
        /// An expression-bodied property, so the service is resolved again on each use rather than
        /// kept from an earlier test's app.
        /// </summary>
        private static IDataService Data => Harness.Resolve<IDataService>();

        [Fact]
        public void Token_KeepsItsIssueTimeWhenStoredAndRead()
        {
            var token = JsonConvert.DeserializeObject<AccessTokenResult>("{\"access_token\":\"a\",\"expires_in\":600}");
            // expires_in is 600 seconds, ten minutes from an issue time of about now; the two
            // asserts hold because ten lies between 5 and 15.
            Assert.True(token.WillExpireIn(15));
            Assert.False(token.WillExpireIn(5));

            // Eight minutes ago leaves two minutes. If the JSON round trip dropped IssuedAt, the
            // restored token would count from now again and the next assert would fail.
            token.IssuedAt = DateTime.Now.AddMinutes(-8);
            var stored = JsonConvert.DeserializeObject<AccessTokenResult>(JsonConvert.SerializeObject(token));

            Assert.True(stored.WillExpireIn(5));
        }

        [Fact]
        public async Task TipConditions_FollowTheUsersProducts()
        {
            // Empty condition elements require the product, so this tip needs both internet and a
            // thermostat; the second tip's false value limits it to users without internet.
            var tip = XElement.Parse("<tipitem><description>t</description><action>https://x.example</action>" +
                                     "<conditions><internet /><thermostat /></conditions></tipitem>");
            var notForInternetUsers = XElement.Parse("<tipitem><description>t</description>" +
                                     "<conditions><internet>false</internet></conditions></tipitem>");
            Harness.StartApp();
            // This user has no internet product, so the first tip is off and the
            // internet-excluding tip is on.
            await Harness.SignIn("devries", "welkom02");
            Assert.False((await TipItem.CreateItem(tip)).IsEnabled);
            Assert.True((await TipItem.CreateItem(notForInternetUsers)).IsEnabled);

            Harness.StartApp();
            // The default user has both products, which reverses the two results.
            await Harness.SignIn();
            var item = await TipItem.CreateItem(tip);
            Assert.True(item.IsEnabled);
            Assert.False((await TipItem.CreateItem(notForInternetUsers)).IsEnabled);
            // The action opens the tip's link, which the harness browser records.
            item.Action.Execute();
            Assert.Equal("https://x.example", Harness.Browser.Opened.Single());
        }

        [Fact]
        public async Task Grouping_JoinsTheMetersOfOneEnergyType()
        {
            Harness.StartApp();
            await Harness.SignIn();

            // Only consumed electricity is grouped, so producing meters and plugs stay outside the
            // group.
            var devices = await Data.GetAllDevices(loadActualUsage: true, energyTypesToGroupOn: new List<EnergyTypeGroupRequest>
            {
                new EnergyTypeGroupRequest { EnergyType = EnergyType.Electricity, IsProducer = false }
            });

            // The grouped entry holds meter 1001 and carries the group's own name.
            var group = devices.Devices.Single(d => d.IsGroupOfDevices);
            Assert.Equal(new[] { "1001" }, group.DeviceIdsInGroup);
            Assert.Equal("Stroomverbruik", group.Attributes.Name);
            Assert.Single(devices.ProducingDevices);
            Assert.Equal(2, devices.SmartplugDevices.Count());

            // A usage record without attributes counts as no usage.
            Device Meter(string id) => new Device { Id = id, Attributes = new DeviceAttributes { DeviceType = DeviceType.SmartMeter, EnergyType = EnergyType.Gas }, ActualUsage = new DeviceUsage() };
            var meters = new DeviceList { Devices = new List<Device> { Meter("a"), Meter("b") } };
            // The two gas meters collapse into one device and the call reports true.
            Assert.True(meters.GroupDevicesForEnergyType(EnergyType.Gas, false));
            Assert.Null(meters.Devices.Single().ActualUsage);
        }

        [Fact]
        public void DistinctWifiAdvices_CountAnAdviceOfSeveralSsidsOnce()
        {
            var category = "{\"advices\":[{\"code\":\"CHANNEL_OVERLAP\"}]}";
            // Three advice categories over two SSIDs, all with the same code.
            var modem = new Modem { ModemState = JsonConvert.DeserializeObject<ModemState>(
                "{\"attributes\":{\"ssids\":[{\"adviceCategories\":[" + category + "]},{\"adviceCategories\":[" + category + "," + category + "]}]}}") };

            // Distinct counting compares codes, so the three copies count once; the plain count
            // adds every category.
            Assert.Equal(1, modem.AmountOfDistinctWifiAdvices);
            Assert.Equal(3, modem.AmountOfWifiAdvices);
        }

        [Fact]
        public async Task Envelopes_ReadTheServersJson()
        {
            Harness.StartApp();
            await Harness.SignIn();

            var thermostat = await Data.GetMainThermostat();
            var modem = await Data.GetMainModem();
            var state = await Data.GetModemState(modem.Id);
            var blackList = await Data.GetModemBlackList(modem.Id);
            var goals = await Data.GetGoalUsage();

            Assert.False(thermostat.IsTeaser);
            // The upper limit must lie between the lower limit and 40.
            Assert.InRange(thermostat.Attributes.UpperLimit, thermostat.Attributes.LowerLimit, 40);
            Assert.Equal(2, state.Attributes.Ssids.Count);
            var merged = state.Attributes.RouterAndClientAdvicesPerCategory.ToList();
            // Router and client advice are merged so that no category appears twice.
            Assert.Equal(merged.Select(c => c.Category).Distinct(), merged.Select(c => c.Category));
            Assert.Single(blackList.Data.Attributes.Clients.Blocked);
            Assert.Equal(12, goals.Count);
        }

        [Fact]
        public void SignedOut_GetsTheTeaserThermostat()
        {
            Harness.StartApp();
            // Without sign-in the main thermostat is a teaser; .Result blocks because the test is
            // synchronous.
            Assert.True(Data.GetMainThermostat().Result.IsTeaser);
        }
    }
}
