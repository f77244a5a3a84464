/*
 * Drives the Android app through its Wi-Fi advice, internet blocking and hardware ordering screens
 * by tapping views and checking the text dump of the screen that Phone returns after each action.
 * Each test begins with SignedInHome and then chains DoUntil calls, because these screens fill
 * their lists in the background and the first dump after a tap may not yet hold the data. Tests
 * that change what the server holds put it back in finally blocks. Tests that cut the network turn
 * it back on before any assertion runs, so a failed check cannot leave later tests offline.
 * TapInRow and Texts search the live view tree for buttons that exist only inside a list row.
 */
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using Xunit;

namespace SmartHome.Droid.Tests
{
    /// <summary>
    /// The Wi-Fi advice, internet blocking and Wi-Fi shop jobs, by tapping on the device stand-in,
    /// as Piet Jansen (one modem, blocking on, "Spelcomputer" blocked, four devices connected).
    /// Every test puts the server's blocking state back as it found it.
    /// </summary>
    public class ModemAndShopJobs
    {
        /// <summary>
        /// The address the expanded advice's button must open, compared with the last entry in
        /// Device.Browser.
        /// </summary>
        private const string WifiSupportPage = "https://energyprovider.example/wifi";
        /// <summary>
        /// Home's Wi-Fi tile shows this text only once the modem data has arrived, so SignedInHome
        /// waits for it before any test taps into the modem screens.
        /// </summary>
        private const string LoadedWifiTile = "Button #RouterStatus \"3 adviezen\"";

        [Fact]
        public void WifiAdvice_ListsTheCategoriesWithAdviceAndOpensTheSupportPageOfAnExpandedOne()
        {
            SignedInHome();

            // Waits for one category title because the advice list loads after the screen opens,
            // and checking the other titles first would race that load.
            var advices = DoUntil(() => Device.Tap("RouterStatus"), "\"Wifi-kanaal\"");
            Assert.Contains("== ModemAdvicesView", advices);
            Assert.Contains("\"Met deze adviezen haal je meer uit je wifi.\"", advices);
            Assert.Contains("\"Wifi-kanaal\"", advices);
            Assert.Contains("\"Firewall\"", advices);
            Assert.Contains("\"Verbonden apparaten\"", advices);
            // A category with no advice is left out of the list, and nothing is expanded yet, so
            // no support button is shown.
            Assert.DoesNotContain("\"Beveiliging\"", advices);
            Assert.DoesNotContain("Apparaten bekijken", advices);

            // Tapping a category title toggles it. This first tap expands it to show its steps,
            // the connected devices and the button, and the same tap further down collapses it.
            var expanded = Phone.Do(() => Device.Tap("Verbonden apparaten"));
            Assert.Contains("Zo beheer je verbonden apparaten:", expanded);
            Assert.Contains("- iPhone Piet", expanded);
            Assert.Contains("Button \"Apparaten bekijken\"", expanded);

            // Counts the pages already opened, since earlier tests in the run may have opened
            // some, so the check below proves that exactly one new page was opened.
            var pages = Device.Browser.Count;
            Phone.Do(() => Device.Tap("Apparaten bekijken"));
            Assert.Equal(pages + 1, Device.Browser.Count);
            Assert.Equal(WifiSupportPage, Device.Browser.Last());

            var collapsed = Phone.Do(() => Device.Tap("Verbonden apparaten"));
            Assert.DoesNotContain("Apparaten bekijken", collapsed);
            Assert.Contains("== ModemAdvicesView", collapsed);
        }

        [Fact]
        public void InternetBlocking_ShowsTheBlockedDevicesAndTurnsBlockingOffAndOnAgain()
        {
            SignedInHome();

            // The blocked device's name arrives after the blocking screen opens, so the test waits
            // for it.
            var blocking = DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\"");
            Assert.Contains("== InternetControlView \"Internet blokkeren\"", blocking);
            Assert.Contains("Switch #BlackListSwitch [x] \"Internet blokkeren\"", blocking);
            Assert.Contains("De blokkade staat aan.", blocking);
            Assert.Contains("\"Spelcomputer\"", blocking);

            // The try starts only once blocking is known to be on, so the finally can tell from
            // the switch whether blocking must be turned back on.
            try
            {
                var off = Phone.Do(() => Device.Tap("BlackListSwitch"));
                Assert.Contains("Switch #BlackListSwitch [ ] \"Internet blokkeren\"", off);
                Assert.Contains("De blokkade staat uit.", off);
                // HomeShows presses Back to the tab bar, so the blocking screen is left and must
                // be opened again below.
                HomeShows("#BlockStatus \"Blokkade staat uit\"");

                // Opened again, the screen shows what the server now holds.
                DoUntil(() => Device.Tap("BlockStatus"), "Switch #BlackListSwitch [ ] \"Internet blokkeren\"");
            }
            finally
            {
                // Whatever failed above, a switch still showing off is tapped once to turn
                // blocking back on at the server. A switch that already shows on is left alone.
                if (Phone.Screen().Contains("Switch #BlackListSwitch [ ]"))
                    Phone.Do(() => Device.Tap("BlackListSwitch"));
            }

            // Checked after the finally so the restore itself is verified: the switch is on and
            // Home counts one blocked device again.
            Assert.Contains("Switch #BlackListSwitch [x] \"Internet blokkeren\"", Phone.Screen());
            HomeShows("#BlockStatus \"1 apparaat geblokkeerd\"");
        }

        [Fact]
        public void BlockAndUnblock_ADeviceChosenFromTheConnectedOnesIsBlockedAndReleasedAgain()
        {
            SignedInHome();
            // The add button (fab) is on the blocking screen, so that screen is opened first.
            DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\"");

            // The picker offers only connected devices that are not blocked yet, so the device
            // that is already blocked is missing from it.
            var picker = DoUntil(() => Device.Tap("fab"), "\"Tablet Tim\"");
            Assert.Contains("== ModemClientSelectionView \"Apparaten kiezen\"", picker);
            Assert.Contains("\"Laptop Anna\"", picker);
            Assert.Contains("\"Tablet Tim\"", picker);
            Assert.DoesNotContain("\"Spelcomputer\"", picker);

            // Choosing a device blocks it and returns to the blocking screen, whose list then
            // shows both blocked devices.
            var blocked = DoUntil(() => Device.Tap("Tablet Tim"), "\"Tablet Tim\"");
            try
            {
                Assert.Contains("== InternetControlView", blocked);
                Assert.Contains("\"Spelcomputer\"", blocked);
                Assert.Contains("\"Tablet Tim\"", blocked);
                HomeShows("#BlockStatus \"2 apparaten geblokkeerd\"");
                // Opens the blocking screen again after Home, so the finally finds the new row on
                // screen and can release it.
                DoUntil(() => Device.Tap("BlockStatus"), "\"Tablet Tim\"");
            }
            finally
            {
                // Unblocks only if the row is visible. TapInRow finds the row by its text and taps
                // its unblock button, which brings the server back to one blocked device.
                if (Phone.Screen().Contains("\"Tablet Tim\""))
                    TapInRow("WhiteListListView", "Tablet Tim", "Deblokkeren");
            }

            HomeShows("#BlockStatus \"1 apparaat geblokkeerd\"");
            // After the release the blocking list still holds the original device but not the
            // released one.
            Assert.DoesNotContain("\"Tablet Tim\"", DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\""));
        }

        [Fact]
        public void BlockingADevice_WithoutAConnection_KeepsThePickerOpenAndBlocksNothing()
        {
            SignedInHome();
            DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\"");
            DoUntil(() => Device.Tap("fab"), "\"Laptop Anna\"");

            // Assigned inside the try so the screen after the failed tap is kept while the finally
            // brings the network back before any assertion.
            string picker;
            try
            {
                // Phone.Do applies the change once the app is idle, so the picker has finished
                // loading before the network goes down.
                Phone.Do(() => Device.NetworkUp = false);
                picker = Phone.Do(() => Device.Tap("Laptop Anna"));
            }
            finally
            {
                Phone.Do(() => Device.NetworkUp = true);
            }

            // Without a connection the choice fails, so the picker stays open and still offers the
            // device.
            Assert.Contains("== ModemClientSelectionView", picker);
            Assert.Contains("\"Laptop Anna\"", picker);
            // Signing in again returns to Home. The blocking list, read fresh from the server,
            // must not hold the device, which proves nothing was blocked.
            SignedInHome();
            Assert.DoesNotContain("\"Laptop Anna\"", DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\""));
        }

        [Fact]
        public void UnblockingADevice_WithoutAConnection_LeavesItBlocked()
        {
            SignedInHome();
            DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\"");

            string blocking;
            try
            {
                Phone.Do(() => Device.NetworkUp = false);
                // The unblock button sits inside the blocked device's row, so TapInRow searches
                // that row's view tree for it instead of tapping by text.
                blocking = TapInRow("WhiteListListView", "Spelcomputer", "Deblokkeren");
            }
            finally
            {
                Phone.Do(() => Device.NetworkUp = true);
            }

            Assert.Contains("== InternetControlView", blocking);
            Assert.Contains("\"Spelcomputer\"", blocking);
            // Waiting for the device again would time out if the failed unblock had removed it at
            // the server.
            SignedInHome();
            DoUntil(() => Device.Tap("BlockStatus"), "\"Spelcomputer\"");
        }

        [Fact]
        public void OrderWifiHardware_FromTheWifiNetworksScreen_PlacesTheOrderAndShowsItsNumber()
        {
            SignedInHome();
            // The Wi-Fi status tile leads to the screen that holds the OrderHardware button.
            Phone.Do(() => Device.Tap("WifiStatus"));

            // The product group loads from the server, so the test waits for a product name before
            // checking the rest of the list.
            var group = DoUntil(() => Device.Tap("OrderHardware"), "\"Powerline 1000 Wifi-set\"");
            Assert.Contains("== ProductGroupView \"Wifi\"", group);
            Assert.Contains("\"Beter wifi-bereik in elke kamer\"", group);
            Assert.Contains("\"Kies je product\"", group);
            Assert.Contains("\"WiFi Extender AC750\"", group);
            Assert.Contains("\"€ 79,95\"", group);
            Assert.Contains("\"Powerline 1000 Wifi-set\"", group);

            // The detail screen is complete only once its order button shows the product-specific
            // text.
            var detail = DoUntil(() => Device.Tap("WiFi Extender AC750"), "Button #OrderButton \"Bestel de wifi-versterker\"");
            Assert.Contains("== ProductDetailView \"Wifi-versterker\"", detail);
            Assert.Contains("\"Korting voor NOORDSTROOM klanten\"", detail);
            Assert.Contains("\"€ 10,00\"", detail);
            Assert.Contains("Button #OrderButton \"Bestel de wifi-versterker\"", detail);

            var confirmation = Phone.Do(() => Device.Tap("OrderButton"));
            Assert.Contains("== OrderConfirmationView \"Bestelling bevestigen\"", confirmation);
            // The total of 79,95 is the 89,95 shown above less the 10,00 from the detail screen,
            // and it equals the price listed in the group.
            Assert.Contains("\"€ 89,95\"", confirmation);
            Assert.Contains("TextView #TotalPrice \"€ 79,95\"", confirmation);
            Assert.Contains("\"Via je internetfactuur\"", confirmation);
            Assert.Contains("\"Standaard verzending\"", confirmation);

            var placed = Phone.Do(() => Device.Tap("ConfirmButton"));
            // The order number comes from the server, so only its form, one or more digits, is
            // checked.
            Assert.Matches("dialog: Bestelling geplaatst: Bedankt voor je bestelling. Je ordernummer is [0-9]+\\.", placed);
            // Dismissing the dialog leaves the app idle for the next test.
            Phone.Do(() => Device.Answer("OK"));
        }

        [Fact]
        public void PlacingAnOrder_WithoutAConnection_SaysTheOrderFailed()
        {
            SignedInHome();
            Phone.Do(() => Device.Tap("WifiStatus"));
            DoUntil(() => Device.Tap("OrderHardware"), "\"Powerline 1000 Wifi-set\"");
            DoUntil(() => Device.Tap("Powerline 1000 Wifi-set"), "Button #OrderButton \"Bestel de powerline-adapter\"");
            Phone.Do(() => Device.Tap("OrderButton"));

            try
            {
                Phone.Do(() => Device.NetworkUp = false);
                // Confirming while offline must fail.
                Phone.Do(() => Device.Tap("ConfirmButton"));
            }
            finally
            {
                Phone.Do(() => Device.NetworkUp = true);
            }

            // Read only after the network is back. The failure dialog stays on screen until it is
            // answered.
            var failed = Phone.Screen();
            Assert.Contains("dialog: Bestellen mislukt: Je bestelling kon niet worden geplaatst. Probeer het later opnieuw. [OK]", failed);
            Assert.DoesNotContain("Bestelling geplaatst", failed);
            // Answering OK dismisses the dialog and returns to the confirmation screen, so the
            // order could be tried again.
            Assert.Contains("== OrderConfirmationView", Phone.Do(() => Device.Answer("OK")));
        }

        /// <summary>Signed in, on the Home tab once its Wi-Fi tile has loaded the modem.</summary>
        private static void SignedInHome()
        {
            // Phone.SignIn skips the login when the Account tab already shows a signed-in user, so
            // this is cheap after the first test.
            Phone.SignIn();
            HomeShows(LoadedWifiTile);
        }

        /// <summary>Back on the Home tab, once its tiles show the text.</summary>
        private static void HomeShows(string text) => Until(Phone.Tab("Home"), text);

        /// <summary>Does the action, then waits until the screen shows the text (data the screen loads in the background).</summary>
        private static string DoUntil(System.Action action, string text) => Until(Phone.Do(action), text);

        /// <summary>The screen once it shows the text (the screen given may not yet), within 10 s.</summary>
        private static string Until(string screen, string text) => screen.Contains(text) ? screen : Phone.Until(s => s.Contains(text), 10);

        /// <summary>Taps the button with this text in the row of the list that shows the row text.</summary>
        private static string TapInRow(string listId, string rowText, string buttonText)
        {
            // The list is looked up once. The row search and the click run through Device.Run
            // inside Phone.Do, which returns the screen after the click.
            var list = (ViewGroup)Device.Find(listId);
            return Phone.Do(() => Device.Run(() =>
            {
                // Single throws when no row, or more than one row, shows the text, so a duplicated
                // name fails the test instead of tapping the wrong row.
                var row = Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)
                    .Single(r => Texts(r).Any(t => t.Text == rowText));
                // Button is a TextView, so the walk also yields the row's buttons, and OfType
                // picks them out before matching the button's own text.
                Texts(row).OfType<Button>().Single(b => b.Text == buttonText).PerformClick();
            }));
        }

        /// <summary>
        /// Walks the tree depth first. It yields the view itself when it is a TextView, then every
        /// TextView below it in child order. For a row holding a label and a button, it yields the
        /// label, then the button.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TextView> Texts(View view)
        {
            if (view is TextView text)
                yield return text;
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var child in Texts(group.GetChildAt(i)))
                        yield return child;
        }
    }
}
