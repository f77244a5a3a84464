/*
 * Drives the chart, news and Wi-Fi screens through the Phone and Device helpers and checks the
 * screen text they return. Each step runs an action inside Phone.Do, which gives back the screen
 * as one string, or reads it later with Phone.Screen when the screen changes on its own. Points
 * and Axis cut single lines out of that string, so the assertions compare categories, values and
 * axis labels rather than whole screens. The chart and Wi-Fi tests sign in first, the test that
 * switches to a second account signs out again in finally, and expected dates and month names are
 * worked out from today in the Dutch culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Xunit;

namespace SmartHome.Droid.Tests
{
    /// <summary>
    /// The chart screens (usage history, live usage, thermostat history), the news feed and the
    /// Wi-Fi networks screen, by tapping on the device stand-in. A chart shows one line per series
    /// ("Series kind "legend": category=value; ...") and one per axis with its labels.
    /// </summary>
    public class ChartAndFeedJobs
    {
        /// <summary>
        /// Month names and dates are formatted as the app shows them: "MMMM" gives the lower-case
        /// Dutch name, such as "maart", which is also the label of a month tab in the news feed.
        /// </summary>
        private static readonly CultureInfo Dutch = new CultureInfo("nl-NL");

        /// <summary>The points of the first series line of the screen: (category, value text).</summary>
        private static (string Category, string Value)[] Points(string screen, string series)
        {
            // The series is matched as a prefix of the trimmed line, so "bar" picks the first line
            // starting with "Series bar". If no line matches, First throws and the test fails
            // there.
            var line = screen.Split('\n').First(l => l.TrimStart().StartsWith("Series " + series));
            // The points are the text after the first ": ", split on "; ", and each point is split
            // at its last '='. For example, "Series bar: 13=2,5; 14=3,0" gives ("13", "2,5") and
            // ("14", "3,0").
            return line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2).Trim().Split("; ")
                .Select(p => (p.Substring(0, p.LastIndexOf('=')), p.Substring(p.LastIndexOf('=') + 1))).ToArray();
        }

        /// <summary>
        /// This returns the whole trimmed axis line, so the EndsWith checks below test the unit on
        /// its last label.
        /// </summary>
        private static string Axis(string screen, string which) =>
            screen.Split('\n').First(l => l.TrimStart().StartsWith("Axis " + which + ":")).Trim();

        [Fact]
        public void UsageTile_OpensTheHistoryChartAndReloadsItPerIntervalAndUnit()
        {
            Phone.SignIn();
            Phone.Tab("Usage");
            var opened = Phone.Do(() => Device.Tap("Elektriciteit"));
            Assert.Contains("== UsageHistoryView \"Elektriciteit\"", opened);
            // kWh is chosen before the interval taps, so the day and hour charts are read in kWh
            // and only the later Euro tap changes the unit.
            Phone.Do(() => Device.Tap("kWh"));

            var days = Phone.Do(() => Device.Tap("Dag"));
            Assert.Contains("MvxSpinner #TimeIntervals \"Dag\"", days);
            // With the "Dag" interval the last bar is today, labelled with the day of the month
            // only, such as "14" on the 14th.
            Assert.Equal(DateTime.Today.Day.ToString(), Points(days, "bar").Last().Category);
            Assert.EndsWith(" kWh", Axis(days, "vertical"));

            var hours = Phone.Do(() => Device.Tap("Uur"));
            Assert.Contains("MvxSpinner #TimeIntervals \"Uur\"", hours);
            var hourly = Points(hours, "bar");
            // Every hour from a week ago up to the last one measured: this hour or the one before.
            var now = DateTime.Now;
            // The last hour is taken as the start of either the current or the previous hour,
            // whichever formats as the last category. If neither matches, First throws.
            var last = new[] { now, now.AddHours(-1) }.Select(t => t.Date.AddHours(t.Hour))
                .First(t => t.ToString("HH:00") == hourly.Last().Category);
            // The expected count runs from midnight seven days ago up to the last hour, inclusive.
            // For example, with the last bar at 10:00 that is 7 × 24 + 10 = 178 hours, plus one,
            // so 179 bars.
            Assert.Equal((int)(last - DateTime.Today.AddDays(-7)).TotalHours + 1, hourly.Length);

            var euros = Phone.Do(() => Device.Tap("Euro"));
            Assert.Contains("MvxSpinner #UnitOfMeasures \"Euro\"", euros);
            var costs = Points(euros, "bar");
            // Only the first 24 points are compared: after the unit switch they keep the same
            // hours but must carry different values.
            Assert.Equal(hourly.Select(p => p.Category).Take(24), costs.Select(p => p.Category).Take(24));
            Assert.NotEqual(hourly.Select(p => p.Value).Take(24), costs.Select(p => p.Value).Take(24));
            Assert.EndsWith(" €", Axis(euros, "vertical"));
        }

        [Fact]
        public void UsageTile_SignedOut_SendsToTheAccountTabInsteadOfTheChart()
        {
            Phone.SignOut();
            Phone.Tab("Usage");

            var screen = Phone.Do(() => Device.Tap("Elektriciteit"));

            Assert.DoesNotContain("UsageHistoryView", screen);
            // The brackets hold a tab label, and a star inside them marks the selected tab.
            Assert.Contains("[*Account]", screen);
        }

        [Fact]
        public void LiveUsageTile_OpensAGraphThatGrowsWithEachPoll()
        {
            Phone.SignIn();
            Phone.Tab("Home");

            var first = Phone.Do(() => Device.Tap("LiveUsage"));
            Assert.Contains("== LiveUsageHistoryView \"Actueel\"", first);
            Assert.EndsWith(" W", Axis(first, "vertical"));
            var before = Points(first, "line").Length;

            // The six-second wait must span at least one poll, or the point count does not grow
            // and the assertion fails.
            Thread.Sleep(TimeSpan.FromSeconds(6));
            var later = Phone.Screen();

            var points = Points(later, "line");
            Assert.True(points.Length > before, later);
            Assert.Matches(@"^\d\d:\d\d:\d\d$", points.Last().Category);
        }

        [Fact]
        public void LiveUsageTile_WithoutLiveDevices_SaysThereIsNoSupport()
        {
            // The default account is signed out first so that the second account's sign-in starts
            // clean. The finally block signs out again, so that account is not left signed in for
            // the next test.
            Phone.SignOut();
            Phone.SignIn("devries", "welkom02");
            try
            {
                Phone.Tab("Home");

                var screen = Phone.Do(() => Device.Tap("LiveUsage"));

                Assert.Contains("dialog: Geen ondersteuning", screen);
                Assert.DoesNotContain("LiveUsageHistoryView", screen);
                Phone.Do(() => Device.Answer("Sluiten"));
            }
            finally
            {
                Phone.SignOut();
            }
        }

        [Fact]
        public void ThermostatTile_OpensTheSetPointAndMeasuredSeries()
        {
            Phone.SignIn();
            Phone.Tab("Home");

            var screen = Phone.Do(() => Device.Tap("ThermostatHistory"));

            Assert.Contains("== ThermostatUsageHistoryView \"Woonkamer\"", screen);
            Assert.Contains("RadLegendView \"Ingestelde temperatuur\" \"Gemeten temperatuur\"", screen);
            var setPoints = Points(screen, "spline \"Ingestelde temperatuur\"");
            var measured = Points(screen, "spline \"Gemeten temperatuur\"");
            // More than 7 × 24 points means more than a week of hourly set points. The measured
            // series must share exactly the same categories.
            Assert.True(setPoints.Length > 7 * 24, screen);
            Assert.Equal(setPoints.Select(p => p.Category), measured.Select(p => p.Category));
            Assert.Matches(@"^\d\d:00$", setPoints.Last().Category);
            Assert.EndsWith(" °C", Axis(screen, "vertical"));
        }

        [Fact]
        public void ActivitiesTab_ShowsTheNewsAMonthPerTabGroupedByDay()
        {
            // Fifty-three days always separate these two dates, more than any month has. So even
            // on the 1st, when two days ago falls in the previous month, the older date lies in an
            // earlier month and has its own tab.
            var newest = DateTime.Today.AddDays(-2);
            var older = DateTime.Today.AddDays(-55);

            Phone.Tab("Activities");
            var screen = Phone.Do(() => Device.Tap(newest.ToString("MMMM", Dutch)));

            Assert.Contains("== ActivitiesView \"Nieuws\"", screen);
            Assert.Contains("[*" + newest.ToString("MMMM", Dutch) + "]", screen);
            Assert.Contains("[" + older.ToString("MMMM", Dutch) + "]", screen);
            // The day header shows the date of the newest item, formatted as day, full Dutch month
            // name and year.
            Assert.Contains("TextView #feedHeader \"" + newest.ToString("d MMMM yyyy", Dutch) + "\"", screen);
            Assert.Contains("TextView #feedTitle \"Nieuwe app-versie met slimme stekkers\"", screen);

            var month = Phone.Do(() => Device.Tap(older.ToString("MMMM", Dutch)));
            Assert.Contains("[*" + older.ToString("MMMM", Dutch) + "]", month);
            Assert.Contains("TextView #feedTitle \"Glasvezel in Middelburg\"", month);
            Assert.DoesNotContain("Nieuwe app-versie met slimme stekkers", month);
        }

        [Fact]
        public void NewsItem_OpensItsLinkInTheBrowserEachTimeItIsTapped()
        {
            Phone.Tab("Activities");
            // The tab opened is the month of nine days ago, the month whose list holds the item
            // tapped below.
            Phone.Do(() => Device.Tap(DateTime.Today.AddDays(-9).ToString("MMMM", Dutch)));
            // The browser log is counted first, so each tap can be checked to add exactly one more
            // page.
            var opened = Device.Browser.Count;

            var screen = Phone.Do(() => Device.Tap("Energietarieven per 1 januari"));

            Assert.Equal(opened + 1, Device.Browser.Count);
            Assert.Equal("https://www.energyprovider.example/nieuws/tarieven", Device.Browser.Last());
            Assert.Contains("browser: https://www.energyprovider.example/nieuws/tarieven", screen);

            Phone.Do(() => Device.Tap("Energietarieven per 1 januari"));
            Assert.Equal(opened + 2, Device.Browser.Count);
        }

        [Fact]
        public void WifiStatus_ShowsATabPerNetworkWithItsClients()
        {
            Phone.SignIn();
            Phone.Tab("Home");

            var screen = Phone.Do(() => Device.Tap("WifiStatus"));
            Assert.Contains("== ModemSsidsView \"WiFi netwerken\"", screen);
            // The star is optional on both tabs because this step does not assert which network is
            // selected first.
            Assert.Matches(new Regex(@"PagerSlidingTabStrip #ssidsTabs \[\*?Jansen-Gast\] \[\*?Jansen-Thuis\]"), screen);
            Assert.Contains("Button #OrderHardware \"WiFi-producten bestellen\"", screen);

            var home = Phone.Do(() => Device.Tap("Jansen-Thuis"));
            Assert.Contains("[*Jansen-Thuis]", home);
            Assert.Contains("\"Deze apparaten zijn verbonden met Jansen-Thuis.\"", home);
            Assert.Contains("TextView \"Laptop Anna\"", home);
            Assert.Contains("TextView \"Smart TV\"", home);
            Assert.DoesNotContain("Tablet Tim", home);

            var details = Phone.Do(() => Device.Tap("Laptop Anna"));
            Assert.Contains("#clientDetailLayout", details);
            Assert.Contains("TextView \"IP-adres: 192.168.1.10\"", details);

            // A second tap on the same client folds its details away again.
            var folded = Phone.Do(() => Device.Tap("Laptop Anna"));
            Assert.DoesNotContain("IP-adres", folded);
        }
    }
}
