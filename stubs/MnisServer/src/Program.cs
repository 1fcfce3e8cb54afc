// Stand-in for the MNIS server and the radios behind it: its command line and console.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace MnisStandIn
{
    public static class Program
    {
        private const string Usage =
            "MnisServer [--ip 127.0.0.1] [--port 5000] [--cai 127] [--lrrp-port 4001] [--delay 200]\n" +
            "           --radio ID:RSSI[:LAT,LON,ALT[,RADIUS[,CONFIDENCE]]] ...\n" +
            "  e.g. --radio 5:-85:59.9139,10.7522,23 --radio 6:-101:59.92,10.76,41 --radio 7:-90 (7: no position)\n" +
            "  RSSI in dBm (-56 or lower); radius in m (default 10); confidence in % (default 68);\n" +
            "  --delay: ms a radio takes to answer over the air.\n" +
            "Console: 'stop' resets and stops the control link, 'start' starts it again, 'quit' ends.";

        public static int Main(string[] args)
        {
            IPAddress ip = IPAddress.Loopback;
            int port = 5000, lrrpPort = 4001, delay = 200;
            byte cai = 127;
            var radios = new List<RadioUnit>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    switch (args[i])
                    {
                        case "--ip": ip = IPAddress.Parse(value); i++; break;
                        case "--port": port = int.Parse(value); i++; break;
                        case "--cai": cai = byte.Parse(value); i++; break;
                        case "--lrrp-port": lrrpPort = int.Parse(value); i++; break;
                        case "--delay": delay = int.Parse(value); i++; break;
                        case "--radio": radios.Add(RadioUnit.Parse(value)); i++; break;
                        default: throw new FormatException("unknown argument " + args[i]);
                    }
                }
                if (radios.Count == 0)
                {
                    throw new FormatException("no radio given");
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            var server = new MnisServer(ip, port, cai, lrrpPort, delay, radios);
            server.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                switch (line.Trim())
                {
                    case "stop": server.StopControlLink(); break;
                    case "start": server.StartControlLink(); break;
                    case "quit": server.Dispose(); return 0;
                    case "": break;
                    default: Console.WriteLine("commands: stop, start, quit"); break;
                }
            }
            // No console (started in the background): run until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
