using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RadioStandIn;
using SsOutboundController.Controller;
using SsOutboundController.Model;
using Xunit;
using Options = SsOutboundController.Model.Options;

namespace Tests.Outbound
{
    /// <summary>
    /// Drives XcmpController and BeaconController against the radio stand-in (XNL and LRRP) on
    /// 127.0.77.1; the PC side is 127.0.77.2.
    /// </summary>
    public class OutboundSurveyTests : IDisposable
    {
        private const string RadioIp = "127.0.77.1";
        private const string Position = "59.9139,10.7522,23";
        private readonly StringWriter _log = new StringWriter();
        private readonly TextWriter _syncLog;
        private readonly BlockingCollection<object> _events = new BlockingCollection<object>();
        /// <summary>
        /// The controller is a process-wide singleton, so Dispose must disconnect it, drop the
        /// handlers added below and clean the database, or the next test inherits them.
        /// </summary>
        private readonly XcmpController _controller = XcmpController.Instance;
        private readonly Radio _radio;
        private LrrpResponder _lrrp;

        public OutboundSurveyTests()
        {
            _syncLog = TextWriter.Synchronized(_log);
            Options.Instance = ExportOptionsTests.DefaultOptions(RadioIp);
            // The probe socket is closed before FreePort returns, so the port is free only at the
            // time of the call.
            Options.Instance.BindPort = (ushort)FreePort(IPAddress.Parse(RadioIp));
            _radio = new Radio(-92.5, false, _syncLog);
            _radio.Start(IPAddress.Parse(RadioIp), 8002);
            StartLrrp(Position);
            _controller.OnRadioConnect += () => _events.Add("connected");
            _controller.OnError += code => _events.Add(code);
            _controller.OnRssiResult += (sample, state) => _events.Add(sample);
            // Clears samples left by earlier runs so HasSampleToRestore reflects only this test.
            _controller.CleanDB();
        }

        public void Dispose()
        {
            _controller.Disconnect();
            _controller.ClearEvents();
            _controller.CleanDB();
            _lrrp.Stop();
            _radio.Stop();
        }

        private static int FreePort(IPAddress address)
        {
            using (var probe = new UdpClient(new IPEndPoint(address, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        private void StartLrrp(string position)
        {
            // The old responder is stopped first because the new one binds the same address and
            // LRRP port.
            _lrrp?.Stop();
            _lrrp = new LrrpResponder(position, -92.5, _syncLog);
            _lrrp.Start(IPAddress.Parse(RadioIp), LrrpResponder.LrrpPort);
        }

        private object Next(int timeout = 15000)
        {
            object item;
            // Returns null on timeout; tests use null to assert that nothing arrived.
            return _events.TryTake(out item, timeout) ? item : null;
        }

        private void Connect()
        {
            _controller.Connect(false);
            Assert.Equal("connected", Next());
        }

        private int Count(string logged)
        {
            // Counts whole log lines by prefix; "RSSI " keeps its trailing space.
            return _log.ToString().Split('\n').Count(l => l.StartsWith(logged));
        }

        [Fact]
        public void KeyedSampleAveragesThreeReadingsTakesThePositionInFeetAndIsRecovered()
        {
            Options.Instance.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
            Connect();
            _controller.RequestRSSIStatus(SampleType.Site, false);
            var sample = Assert.IsType<SampleMark>(Next());
            Assert.Equal(1, Count("TX keyed up"));
            // Every reading is -92.5, so the average of three is also -92.5.
            Assert.Equal(3, Count("RSSI "));
            Assert.Equal(SampleType.Site, sample.Sampletype);
            Assert.Equal(-92.5, sample.Rssi);
            Assert.Equal(59.9139, sample.Latitude, 5);
            Assert.Equal(10.7522, sample.Longitude, 5);
            // The responder's altitude is 23 m; in feet that is 23 / 0.3048 = 75.459…, or 75.46 to
            // two places.
            Assert.Equal(75.46, sample.Altitude, 2);
            Assert.Equal(68, sample.LevelOfConfidence);
            Assert.Same(sample, _controller.CollectedMarks.Single());

            Assert.True(DBAdapter.Instance.HasSampleToRestore());
            var restored = _controller.RestoreSamples().Single();
            Assert.Equal(new object[] { sample.Sampletype, sample.Rssi, sample.Latitude, sample.Longitude, sample.Altitude, sample.LevelOfConfidence, sample.Timestamp },
                new object[] { restored.Sampletype, restored.Rssi, restored.Latitude, restored.Longitude, restored.Altitude, restored.LevelOfConfidence, restored.Timestamp });
            // Restoring appends the restored sample to CollectedMarks, so the live sample and its
            // copy make two.
            Assert.Equal(2, _controller.CollectedMarks.Count);
            _controller.CleanDB();
            Assert.False(DBAdapter.Instance.HasSampleToRestore());
        }

        [Fact]
        public void SampleInTheSameSecondAsTheLastIsDropped()
        {
            Options.Instance.TimestampFrom = TIMESTAMP_FROM.GPS;
            Connect();
            bool dropped = false;
            // Requests follow each other closely, so within six one should land in the same second
            // as the previous sample and be dropped.
            for (int request = 0; request < 6 && !dropped; request++)
            {
                int before = _controller.CollectedMarks.Count;
                _controller.RequestRSSIStatus(SampleType.RSSI, true);
                // No event within 4 s counts as a dropped sample.
                var sample = Next(4000) as SampleMark;
                dropped = sample == null;
                Assert.Equal(dropped ? before : before + 1, _controller.CollectedMarks.Count);
                // Each kept sample must carry a timestamp different from the sample before it.
                Assert.True(dropped || before == 0 || sample.Timestamp != _controller.CollectedMarks[before - 1].Timestamp);
            }
            Assert.True(dropped);
        }

        [Fact]
        public void RssiRepliesAfterTheXcmpTimeoutGiveNoSample()
        {
            Connect();
            // Replies now arrive 2 s late, after the controller has already given up on the
            // request.
            _radio.ReplyDelay = 2000;
            _controller.RequestRSSIStatus(SampleType.RSSI, true);
            Assert.Equal(-195, Next());
            // The late reply must not produce a sample or a second error.
            Assert.Null(Next(3000));
            Assert.Empty(_controller.CollectedMarks);
        }

        [Fact]
        public void RadioWithoutPositionGivesSampleWithoutCoordinatesIndoorAndAnErrorOutdoor()
        {
            // With no position, the responder answers without coordinates.
            StartLrrp(null);
            Connect();
            _controller.RequestRSSIStatus(SampleType.RSSI, true);
            Assert.Equal(SsInboundController.Constants.LRRP_GPS_SIGNAL_LOST, Next());
            Assert.Empty(_controller.CollectedMarks);

            // Indoors, a missing position is accepted and the sample keeps zero coordinates.
            Options.Instance.IndoorSurvey = true;
            _controller.RequestRSSIStatus(SampleType.RSSI, true);
            var sample = Assert.IsType<SampleMark>(Next());
            Assert.Equal(new[] { -92.5, 0, 0 }, new[] { sample.Rssi, sample.Latitude, sample.Longitude });
            Assert.NotEmpty(sample.Timestamp);
            Assert.True(DBAdapter.Instance.HasSampleToRestore());
        }

        [Fact]
        public void RadioThatCannotBeReachedRaisesTheConnectionError()
        {
            Options.Instance.RadioIp = "127.0.77.9";
            _controller.Connect(false);
            Assert.Equal((int)Garlevik.Xcmp.XcmpError.NETWORK, Next());
        }

        [Fact]
        public void TriggeredReportsReachTheCallbackOfTheRequest()
        {
            // The test plays the radio itself. The receive timeout makes Receive throw instead of
            // hanging if no request is sent.
            using (var radio = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.77.5"), LrrpResponder.LrrpPort)))
            {
                radio.Client.ReceiveTimeout = 10000;
                SsLrrpController.Instance.Connect("127.0.77.5", 0, code => _events.Add(code));
                SsLrrpController.Instance.SendTriggeredRequest(10, (report, state) => _events.Add(state), "survey");
                var from = new IPEndPoint(IPAddress.Any, 0);
                // The four bytes after the first four of the request are echoed in the report so
                // that it matches the pending request.
                byte[] id = radio.Receive(ref from).Skip(4).Take(4).ToArray();
                byte[] triggeredReport = new byte[] { 0x0D, 0x06, 0x22, 0x04 }.Concat(id).ToArray();
                radio.Send(triggeredReport, triggeredReport.Length, from);
                Assert.Equal("survey", Next());
            }
        }

        [Fact]
        public void EachBeaconDatagramOnThePcSideRaisesTheEvent()
        {
            Options.Instance.BindBeaconPort = FreePort(IPAddress.Parse("127.0.77.2"));
            SiteSurveyBeacon.Options.Instance = new SiteSurveyBeacon.Options { RadioIP = RadioIp, BindSourcePort = (ushort)FreePort(IPAddress.Parse("127.0.77.2")) };
            var beacon = new SiteSurveyBeacon.BeaconCommunication(IPAddress.Parse("127.0.77.2"), Options.Instance.BindBeaconPort.ToString());
            beacon.TickEvent += () => { };
            beacon.FinishEvent += () => { };
            BeaconController.Instance.OnBeaconMessageArrived += () => _events.Add("beacon");
            BeaconController.Instance.Listen();
            try
            {
                using (var other = new UdpClient())
                {
                    // A datagram from a socket other than the beacon must raise the event as well.
                    other.Send(Encoding.ASCII.GetBytes("BEACON\n"), 7, "127.0.77.2", Options.Instance.BindBeaconPort);
                }
                beacon.StartBeacon(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(1));
                Assert.Equal("beacon", Next());
                Assert.Equal("beacon", Next());
                // After the expected two events, 1.5 s must pass with no further event.
                Assert.Null(Next(1500));
            }
            finally
            {
                // Runs even when an assertion fails, so the singleton listener releases its port
                // and handlers before the next test.
                BeaconController.Instance.Disconnect();
                BeaconController.Instance.ClearEvents();
            }
        }
    }
}
