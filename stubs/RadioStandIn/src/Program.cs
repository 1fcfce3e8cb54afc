// Stand-in for the radio the PC is wired to (a device, not rebuilt): starts Radio on the address
// and port given on the command line and runs until it is stopped (Ctrl+C).
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace RadioStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string ip = "127.0.0.1";
            int port = 8002;
            double rssi = -80;
            bool silent = false;
            string position = null;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--ip": ip = args[++i]; break;
                        case "--port": port = int.Parse(args[++i]); break;
                        case "--rssi": rssi = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
                        case "--silent": silent = true; break;
                        case "--position": position = args[++i]; break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: RadioStandIn.exe [--ip 127.0.0.1] [--port 8002] [--rssi -80.5] [--silent] [--position LAT,LON,ALT[,RADIUS[,CONFIDENCE]]]");
                return 2;
            }
            Radio radio = new Radio(rssi, silent, Console.Out);
            radio.Start(IPAddress.Parse(ip), port);
            new LrrpResponder(position, rssi, Console.Out).Start(IPAddress.Parse(ip), LrrpResponder.LrrpPort);
            Console.WriteLine("Radio stand-in on {0}:{1}, RSSI {2} dBm{3}", ip, radio.Port, rssi.ToString(CultureInfo.InvariantCulture), silent ? ", silent" : "");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
