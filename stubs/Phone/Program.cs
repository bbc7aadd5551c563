// Stand-in for the phone running the app: it starts the app as the phone would (start, then
// sleep and resume as the app goes to the background and back), shows the screen as text after
// each touch, and reads touches from standard input, one a line:
//   tap <name>            tap a button, toolbar item, tab, list item or tappable view
//   type <name> = <text>  type into an entry
//   toggle <name>         flip a switch
//   pick <name> = <item>  pick an item of a picker
//   back                  the phone's back button
//   sleep / resume        send the app to the background and back
//   open <page>           present an app's page by its name (as a link to it would)
//   post <message>        the script of the web view in front posts a message (JSON text)
//   locate <lat> <lon>    set the phone's location fix (locate none: no fix)
//   outbox                show the mails the app sent
//   show                  show the screen again
//   quit                  end (also at the end of the input)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Error));
            var main = PhoneForms.Init();
            PhoneServices.Register();
            BrireTo.SDK.LorvaDex.Utilities.GeneralUtilities.PersistenceFolder = System.IO.Path.Combine(PhoneStorage.Root, "DrariTec");

            var app = new DrariTec.App();
            Lifecycle(app, "SendStart");
            PhoneCertificates.Ask(app, main);
            var screen = new Screen(app);
            Show(main, screen);

            var commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (true)
            {
                string command = null;
                main.RunUntil(() => commands.TryTake(out command) || commands.IsCompleted, TimeSpan.FromDays(1));
                if (command == null)
                    command = "quit";
                command = command.Trim();
                if (command.Length == 0)
                    continue;
                Console.WriteLine($"> {command}");
                if (command == "quit")
                {
                    Lifecycle(app, "SendSleep");
                    main.RunUntilIdle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(2));
                    return 0;
                }
                try
                {
                    Do(app, screen, command);
                }
                catch (Exception e) when (e is InvalidOperationException || e is ArgumentException)
                {
                    Console.WriteLine($"phone: {e.Message}");
                }
                Show(main, screen);
            }
        }

        private static void Do(Application app, Screen screen, string command)
        {
            var verb = command.Split(' ')[0];
            var rest = command.Substring(verb.Length).Trim();
            string Left() => rest.Split('=')[0].Trim();
            string Right() => rest.Contains("=") ? rest.Substring(rest.IndexOf('=') + 1).Trim() : string.Empty;
            switch (verb)
            {
                case "tap": screen.Tap(rest); break;
                case "type": screen.Type(Left(), Right()); break;
                case "toggle": screen.Toggle(rest); break;
                case "pick": screen.Pick(Left(), Right()); break;
                case "back": screen.Back(); break;
                case "sleep": Lifecycle(app, "SendSleep"); break;
                case "resume": Lifecycle(app, "SendResume"); break;
                case "show": break;
                case "open": DependencyService.Get<DrariTec.Utilities.IPageService>().PushNewPageAsync(rest); break;
                case "post": screen.Post(rest); break;
                case "locate": Locate(rest); break;
                case "outbox": Outbox(); break;
                default: throw new InvalidOperationException($"no such touch: {verb}");
            }
        }

        private static void Locate(string rest)
        {
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1 && parts[0] == "none")
                Plugin.Geolocator.CrossGeolocator.Current.LastKnown = null;
            else if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                Plugin.Geolocator.CrossGeolocator.Current.LastKnown = new Plugin.Geolocator.Abstractions.Position(latitude, longitude);
            else
                throw new InvalidOperationException("locate takes a latitude and a longitude, or none");
        }

        private static void Outbox()
        {
            var mails = Plugin.Messaging.MessagingPlugin.EmailMessenger.Outbox;
            Console.WriteLine($"outbox: {mails.Count} mail(s)");
            foreach (var mail in mails)
            {
                Console.WriteLine($"mail to {mail.To}: {mail.Subject}");
                foreach (var line in mail.Body.Split('\n'))
                    Console.WriteLine($"  {line.TrimEnd('\r')}");
            }
        }

        /// <summary>
        /// Tells the app what the phone does with it (start, sleep, resume), as the platform does.
        /// </summary>
        public static void Lifecycle(Application app, string message)
        {
            typeof(Application).GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                .Invoke(app, null);
        }

        private static void Show(MainThread main, Screen screen)
        {
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            screen.ShowFront();
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            foreach (var line in screen.Render())
                Console.WriteLine(line);
            Console.WriteLine("--");
        }
    }
}
