// Stand-in for a sound level meter on the network: starts the meter's HTTP server on 127.0.0.1 at
// the port it is given and serves until it is stopped (Ctrl+C or a TERM signal).
//   dotnet run --project stubs/Meter -- --port 18001 --serial 10042 --model M730 --name "Meter A"
//       --dir <folder> [--level 65] [--firmware 2.0.0] [--secure true] [--sound <seconds>]
// --model is M730 or Mx21 (dosimeters, Spartan files), 831A, 831C (sound level meters) or HVM200
// (a human vibration meter).
// --secure true: HTTPS with a self-signed certificate it makes at start (SecureFront).
// --sound: a dosimeter's run records that many seconds of sound into its file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Meter
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (!args[i].StartsWith("--", StringComparison.Ordinal))
                {
                    Console.Error.WriteLine($"Unexpected argument \"{args[i]}\".");
                    return 2;
                }
                options[args[i].Substring(2)] = args[i + 1];
            }

            string Get(string name, string fallback = null) => options.TryGetValue(name, out var value) ? value : fallback;
            if (Get("port") == null || Get("serial") == null || Get("model") == null || Get("dir") == null)
            {
                Console.Error.WriteLine("usage: Meter --port <port> --serial <serial> --model <M730|Mx21|831A|831C|HVM200> --name <name> --dir <folder> [--level <dB>] [--firmware <version>] [--sound <seconds>]");
                return 2;
            }

            var meter = new MeterServer(
                int.Parse(Get("port"), CultureInfo.InvariantCulture),
                Get("serial"),
                Get("model"),
                Get("name", Get("serial")),
                Get("dir"),
                float.Parse(Get("level", "65"), CultureInfo.InvariantCulture),
                Get("firmware", "2.0.0"),
                Get("secure") == "true")
            {
                SoundSeconds = double.Parse(Get("sound", "0"), CultureInfo.InvariantCulture)
            };
            meter.Start();
            Console.WriteLine($"Meter {meter.Model} {meter.Serial} \"{meter.Name}\" listening on {(meter.Certificate != null ? "https" : "http")}://127.0.0.1:{meter.Port}/ with its files in {meter.Folder}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.Wait();
            meter.Dispose();
            return 0;
        }
    }
}
