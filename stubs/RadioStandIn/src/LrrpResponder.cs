// Stand-in for the LRRP side of the radio the PC is wired to (a device, not rebuilt). It listens
// on the radio's address on the LRRP port and answers each immediate location request with an
// immediate report of the position it was started with and its RSSI; without a position the
// report carries only the "no location" result (the request asks for no RSSI). Reports go back to
// the address and port the request came from. The MBXML documents are read
// and written by the MNIS stand-in's encoder (stubs/MnisServer/src/MbxmlEncoder.cs), compiled in.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LrrpStandIn;

namespace RadioStandIn
{
    public class LrrpResponder
    {
        /// <summary>
        /// UDP port of the LRRP service on a radio.
        /// </summary>
        public const int LrrpPort = 4001;

        private readonly LrrpFix _fix;
        private readonly double _rssi;
        private readonly TextWriter _log;
        private UdpClient _socket;

        /// <param name="position">"LAT,LON,ALT[,RADIUS[,CONFIDENCE]]" (radius 10 m and confidence
        /// 68 % by default), or null for a radio without a position.</param>
        /// <param name="rssi">RSSI in dBm carried in the reports with a position.</param>
        /// <param name="log">Gets one line per request answered.</param>
        public LrrpResponder(string position, double rssi, TextWriter log)
        {
            _fix = ParseFix(position);
            _rssi = rssi;
            _log = log;
        }

        public void Start(IPAddress address, int port)
        {
            _socket = new UdpClient(new IPEndPoint(address, port));
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _socket.Close();
        }

        private void Receive()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data = _socket.Receive(ref from);
                    MbxmlRequest request = MbxmlRequest.Read(data);
                    if (request == null || request.DocumentId != MbxmlEncoder.ImmediateRequest)
                    {
                        continue;
                    }
                    byte[] report = _fix == null
                        ? MbxmlEncoder.Answer(MbxmlEncoder.ImmediateReport, request.RequestId, MbxmlEncoder.ResultNoLocation)
                        : MbxmlEncoder.Report(MbxmlEncoder.ImmediateReport, request.RequestId, _fix, DateTime.UtcNow, _rssi);
                    _socket.Send(report, report.Length, from);
                    _log.WriteLine("LRRP immediate report to {0}: {1}", from,
                        _fix == null ? "no location" : string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2} m", _fix.Latitude, _fix.Longitude, _fix.Altitude));
                }
            }
            catch (Exception)
            {
                // The socket was closed.
            }
        }

        private static LrrpFix ParseFix(string position)
        {
            if (position == null)
            {
                return null;
            }
            string[] parts = position.Split(',');
            Func<int, double, double> part = (i, otherwise) => parts.Length > i ? double.Parse(parts[i], CultureInfo.InvariantCulture) : otherwise;
            return new LrrpFix
            {
                Latitude = part(0, 0), Longitude = part(1, 0), Altitude = part(2, 0),
                Radius = part(3, 10), Confidence = (byte)part(4, 68)
            };
        }
    }
}
