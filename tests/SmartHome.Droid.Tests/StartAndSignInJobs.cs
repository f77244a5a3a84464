/*
 * Checks the first screen after launch and the sign-in flow, tapping and typing through Phone and
 * checking the screen text after each step. The theory runs once for a normal account and once for
 * a support login. Each is refused with a wrong password first and must then reach the same home.
 */
using Android.App;
using Xunit;

namespace SmartHome.Droid.Tests
{
    /// <summary>The start and sign-in jobs, by tapping and typing on the device stand-in.</summary>
    public class StartAndSignInJobs
    {
        [Fact]
        public void Start_ShowsTheTabBarWithTheSignedOutHome()
        {
            // BootScreen is the screen captured once when the app started, so this holds even if
            // other tests ran first.
            var screen = Phone.BootScreen;

            Assert.Contains("tabs: [*Home] [Nieuws] [Verbruik] [Apparaten] [Versie] [Instellingen] [Account] [Meer]", screen);
            Assert.Contains("Nog niet ingelogd", screen);
            Assert.Contains("Switch [x] \"Lamp\"", screen);
        }

        /// <summary>A support sign-in (##k and a cluster id) shows that customer's home: jansen's.</summary>
        [Theory]
        [InlineData("jansen", "welkom01")]
        [InlineData("##k1234", "support03")]
        public void SignIn_RefusesAWrongPasswordAndThenShowsTheUsersHome(string user, string password)
        {
            // Signs out first so the login screen can be reached whatever earlier tests left
            // behind.
            Phone.SignOut();
            Phone.Do(() => Device.Tap("AccountButton"));
            Phone.Do(() => Device.Type("UserNameView", user));
            Phone.Do(() => Device.Type("PasswordView", "fout"));
            Phone.Do(() => Device.Tap("AgreeTermsView"));

            var refused = Phone.Do(() => Device.Tap("LoginButton"));
            Assert.Contains("dialog: Inloggen mislukt", refused);
            Assert.Contains("== LoginView", refused);

            // After the failure dialog the user name stays typed, so only the password is typed
            // again.
            Phone.Do(() => Device.Answer("OK"));
            Phone.Do(() => Device.Type("PasswordView", password));
            var account = Phone.Do(() => Device.Tap("LoginButton"));
            Assert.Contains("\"Ingelogd als\"", account);
            Assert.Contains($"TextView \"{user}\"", account);

            var home = Phone.Tab("Home");
            Assert.DoesNotContain("Nog niet ingelogd", home);
            Assert.Contains("Switch [x] \"Lamp woonkamer\"", home);
            Assert.Contains("#RoomTemperature \"Nu ", home);
            Phone.SignOut();
            Assert.Contains("Nog niet ingelogd", Phone.Tab("Home"));
        }
    }
}
