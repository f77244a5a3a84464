// Stand-in for the phone: starts the SmartHome Android app on the stand-in device
// (Android.App.Device), prints its screen as text, and then takes the user's actions as commands,
// one per line, from standard input (or from a file with --script <file>), printing the screen
// after each. Type "help" for the commands. Start with stubs/run-app.sh, which also starts the
// stand-in server.
using System;
using System.IO;
using System.Threading;
using Android.App;

namespace SmartHome.Stubs
{
    public static class AndroidHost
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(400);
        private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(20);

        private const string Help =
            "tap <id or text>        tap a view on the screen\n" +
            "type <id> <text...>     put text into a field\n" +
            "back                    press Back\n" +
            "tab <name>              switch to a tab\n" +
            "menu <id>               choose a menu item\n" +
            "answer <button text...> press a button of the open dialog\n" +
            "offline | online        take the network down or up\n" +
            "wait [seconds]          let time pass (default 2)\n" +
            "screen                  print the screen\n" +
            "help                    this list\n" +
            "quit                    stop";

        public static int Main(string[] args)
        {
            TextReader input = Console.In;
            if (args.Length > 0 && (args.Length != 2 || args[0] != "--script" || !File.Exists(args[1])))
            {
                Console.Error.WriteLine(args.Length == 2 && args[0] == "--script" ? "no such file: " + args[1] : "usage: AndroidHost [--script <file>]");
                return 2;
            }
            if (args.Length == 2)
                input = File.OpenText(args[1]);

            var echo = input != Console.In || Console.IsInputRedirected;
            Device.Start(typeof(SmartHome.Droid.Views.SplashScreen).Assembly);
            Device.WaitIdle(Quiet, MaxWait);
            PrintScreen();

            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line == "quit")
                    break;
                if (echo)
                    Console.WriteLine("> " + line);
                try
                {
                    if (!Execute(line))
                        continue;
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is OverflowException)
                {
                    Console.WriteLine("! " + e.Message);
                    continue;
                }
                Device.WaitIdle(Quiet, MaxWait);
                Console.WriteLine("--- screen ---");
                PrintScreen();
            }
            return 0;
        }

        /// <summary>Carries out one command; false when there is no screen to print after it.</summary>
        private static bool Execute(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap": Device.Tap(Required(rest, "tap <id or text>")); break;
                case "type":
                    var parts = rest.Split(new[] { ' ' }, 2);
                    Device.Type(Required(parts[0], "type <id> <text...>"), parts.Length > 1 ? parts[1] : "");
                    break;
                case "back": Device.Back(); break;
                case "tab": Device.Tab(Required(rest, "tab <name>")); break;
                case "menu": Device.Menu(Required(rest, "menu <id>")); break;
                case "answer": Device.Answer(Required(rest, "answer <button text>")); break;
                case "offline": Device.NetworkUp = false; break;
                case "online": Device.NetworkUp = true; break;
                case "wait":
                    Thread.Sleep(TimeSpan.FromSeconds(rest.Length == 0 ? 2 : double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                case "screen": break;
                case "help": Console.WriteLine(Help); return false;
                default: Console.WriteLine("! unknown command, type help"); return false;
            }
            return true;
        }

        private static void PrintScreen()
        {
            try { Console.Write(Device.Screen()); }
            catch (InvalidOperationException e) { Console.WriteLine("! the screen cannot be shown: " + e.Message); }
        }

        private static string Required(string argument, string usage) =>
            argument.Length > 0 ? argument : throw new ArgumentException("usage: " + usage);
    }
}
