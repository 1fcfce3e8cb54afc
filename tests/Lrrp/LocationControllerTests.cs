using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Garlevik.Lrrp;
using Garlevik.Lrrp.Model;
using Xunit;

namespace Tests.Lrrp
{
    /// <summary>
    /// Drives L against a UDP peer standing for radio 127.9.0.5 on the LRRP port.
    /// </summary>
    [Collection("Lrrp")]
    public class LocationControllerTests : IDisposable
    {
        /// <summary>
        /// Process-wide singleton: every test reopens it and Dispose disconnects it, leaving it
        /// closed for the next test.
        /// </summary>
        private static ILrrp L => Garlevik.Lrrp.Lrrp.Instance;
        private const string RadioIp = "127.9.0.5";
        /// <summary>
        /// The peer binds the radio's own address on the LRRP port, so requests sent to that radio
        /// arrive here.
        /// </summary>
        private readonly UdpClient _peer = new UdpClient(new IPEndPoint(IPAddress.Parse(RadioIp), Constants.LrrpPort));
        private readonly BlockingCollection<object[]> _events = new BlockingCollection<object[]>();
        private IPEndPoint _controller;

        public LocationControllerTests()
        {
            // A request that never comes fails after 10 s instead of blocking the run.
            _peer.Client.ReceiveTimeout = 10000;
            L.LocationController.OnImmediateReport += OnImmediate;
            L.LocationController.OnTriggerReport += OnTrigger;
            L.LocationController.OnError += OnError;
            // Opened on the radio's address, as the outbound side does, so requests naming no
            // address reach the peer too.
            L.LocationController.Open(IPAddress.Parse(RadioIp), 0);
        }

        public void Dispose()
        {
            L.LocationController.OnImmediateReport -= OnImmediate;
            L.LocationController.OnTriggerReport -= OnTrigger;
            L.LocationController.OnError -= OnError;
            L.Disconnect();
            _peer.Close();
        }

        private void OnImmediate(LrrpReport r, object s) { _events.Add(new[] { "immediate", r, s }); }
        private void OnTrigger(LrrpReport r, object s) { _events.Add(new[] { "trigger", r, s }); }
        private void OnError(int e) { _events.Add(new object[] { "error", e }); }

        private object[] Next()
        {
            object[] e;
            // Reports are queued by the handlers and taken here with the same 10 s limit.
            Assert.True(_events.TryTake(out e, 10000), "no event");
            return e;
        }

        /// <summary>Receives a request and returns it with its request id (bytes 4..7).</summary>
        private byte[] Receive(out byte[] id)
        {
            var from = new IPEndPoint(IPAddress.Any, 0);
            var data = _peer.Receive(ref from);
            // Replies must go back to the port the request came from, so the sender is remembered.
            _controller = from;
            id = data.Skip(4).Take(4).ToArray();
            return data;
        }

        private void Reply(byte docId, byte[] id, params byte[] body)
        {
            // Byte 1 is the length of everything after the first two bytes. For the immediate
            // request that is 2 + 4 id bytes + 5 body bytes = 11 (0x0B).
            var doc = new List<byte> { docId, 0, 0x22, 4 };
            doc.AddRange(id);
            doc.AddRange(body);
            doc[1] = (byte)(doc.Count - 2);
            _peer.Send(doc.ToArray(), doc.Count, _controller);
        }

        /// <summary>Fix time 2026-03-04 05:06:07, circle 3d at 23.5 S 46.625 W, radius 5, altitude
        /// 760.5, confidence 50 and an RSSI element whose inbound level is -80.5 dBm.</summary>
        private static byte[] Location()
        {
            var body = new List<byte> { 0x34, 0x1F, 0xA8, 0xC8, 0x51, 0x87, 0x54 };
            // The top bit marks south, so 23.5 is read back as -23.5. Without it: 23.5 * 2^31 / 90
            // ≈ 560731841.
            uint lat = (uint)Math.Round(23.5 * Math.Pow(2, 31) / 90) | 0x80000000;
            // Longitude is signed over 2^32 / 360: -46.625 gives about -556257917, stored as two's
            // complement.
            uint lon = (uint)(int)Math.Round(-46.625 * Math.Pow(2, 32) / 360);
            // BitConverter is little-endian on the usual platforms. Reversing sends the words
            // big-endian.
            body.AddRange(Enumerable.Reverse(BitConverter.GetBytes(lat)));
            body.AddRange(Enumerable.Reverse(BitConverter.GetBytes(lon)));
            body.AddRange(new byte[] { 0x05, 0x00, 0x85, 0x78, 0x40, 0x65, 50, 0x01, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0x18, 0x80 });
            body.AddRange(new byte[12]);
            return body.ToArray();
        }

        private static void AssertLocation(uint radioId, double lat, double lon, double alt, int confidence, RssiReport rssi, DateTime time)
        {
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), time);
            Assert.Equal((uint)(9 * 65536 + 5), radioId);
            Assert.Equal(-23.5, lat, 5);
            Assert.Equal(-46.625, lon, 5);
            Assert.Equal(760.5, alt, 3);
            Assert.Equal(50, confidence);
            Assert.Equal(-80.5, rssi.DbmRssi, 3);
        }

        [Fact]
        public void ImmediateRequestComesBackWithLocationAndState()
        {
            var state = new object();
            L.LocationController.SendImmediateRequest(RequestFlags.All, state);
            byte[] id;
            var request = Receive(out id);
            Assert.Equal(new byte[] { 0x05, 0x0B, 0x22, 0x04 }.Concat(id).Concat(new byte[] { 0x51, 0x66, 0x61, 0x62, 0x64 }), request);
            // The request must come from the controller's own local port so the reply finds it.
            Assert.Equal(L.LocalPort, _controller.Port);

            // Callers open again before every request: the socket, and so the reply, stay.
            L.LocationController.Open(IPAddress.Parse(RadioIp), (ushort)L.LocalPort);
            Reply(0x07, id, Location());
            var e = Next();
            Assert.Equal("immediate", e[0]);
            var r = Assert.IsType<LrrpImmediateReport>(e[1]);
            AssertLocation(r.RadioID, r.Latitude, r.Longitude, r.Altitude, r.LevelOfConfidence, r.InboundRssi, r.InfoTime);
            // The state passed with the request comes back with its report as the same object.
            Assert.Same(state, e[2]);
        }

        [Fact]
        public void TriggeredRequestReportsUntilStopped()
        {
            var state = "survey";
            var flags = RequestFlags.LATITUDE | RequestFlags.LONGITUDE | RequestFlags.TIME | RequestFlags.RADIO_FREQUENCY;
            L.LocationController.SendTriggeredRequest(10, flags, RadioIp, state);
            byte[] id;
            var request = Receive(out id);
            Assert.Equal(new byte[] { 0x09, 0x09, 0x22, 0x04 }.Concat(id).Concat(new byte[] { 0x34, 0x31, 0x0A }), request);

            Reply(0x0B, id, 0x37, 0x00);
            Reply(0x0D, id, Location());
            Reply(0x0D, id, Location());
            var answer = Next();
            // The answer to the triggered request is itself raised as a trigger report. Its
            // DocumentId is the reply's document byte, 0x0B = 11.
            Assert.Equal(new object[] { "trigger", 11UL, state }, new[] { answer[0], ((LrrpReport)answer[1]).DocumentId, answer[2] });
            for (var i = 0; i < 2; i++)
            {
                var e = Next();
                Assert.Equal("trigger", e[0]);
                var r = Assert.IsType<LrrpTriggeredReport>(e[1]);
                AssertLocation(r.RadioID, r.Latitude, r.Longitude, r.Altitude, r.LevelOfConfidence, r.InboundRssi, r.InfoTime);
                Assert.Same(state, e[2]);
            }

            L.LocationController.SendTriggeredStop(RadioIp);
            byte[] stopId;
            // The stop carries the id of the triggered request it ends, not a fresh one.
            Assert.Equal(new byte[] { 0x0F, 0x06, 0x22, 0x04 }.Concat(id), Receive(out stopId));
            Reply(0x11, stopId, 0x37, 21);
            var stop = Next();
            Assert.Equal(17UL, ((LrrpReport)stop[1]).DocumentId);
            Assert.Equal(21, ((LrrpReport)stop[1]).AnswerException);
            Assert.Same(state, stop[2]);

            // Once the stored ids are cleared a stop can no longer name the request.
            L.LocationController.ClearStoredIds();
            L.LocationController.SendTriggeredStop(RadioIp);
            Receive(out stopId);
            // Once the ids are cleared, a stop carries an id different from the request's.
            Assert.NotEqual(id, stopId);
        }

        [Fact]
        public void ErrorReportsAndClosedSocketRaiseTheirCodes()
        {
            L.LocationController.SendImmediateRequest(RequestFlags.LATITUDE, RadioIp, null);
            byte[] id;
            Receive(out id);
            Reply(0x07, id, 0x37, 15);          // no location
            Reply(0x0B, id, 0x37, 10);          // answer refused
            Reply(0x11, id, 0x37, 0);           // stop answer with another result
            Reply(0x07, id, 0x38);              // congestion delay
            // Each of the four replies raises one error, in the order the replies were sent.
            var codes = Enumerable.Range(0, 4).Select(i => Next()).ToArray();
            Assert.All(codes, e => Assert.Equal("error", e[0]));
            Assert.Equal(new object[] { (int)Constants.ErrorType.NoUnitLocation, -485, -484, -488 }, codes.Select(e => e[1]));

            L.Disconnect();
            // After Disconnect the local port reads 0, and a request reports NotConnected through
            // OnError rather than throwing.
            Assert.Equal(0, L.LocalPort);
            L.LocationController.SendImmediateRequest(RequestFlags.LATITUDE, RadioIp, null);
            Assert.Equal(new object[] { "error", (int)Constants.ErrorType.NotConnected }, Next());
        }
    }
}
