using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SiteSurveyBeacon;
using Xunit;

namespace Tests.Beacon
{
    public class BeaconTests
    {
        static int FreePort(IPAddress address)
        {
            var probe = new UdpClient(new IPEndPoint(address, 0));
            int port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            return port;
        }

        [Fact]
        public void BeaconTicksEverySecondSendsEveryIntervalFromTheRadioSideAndFinishes()
        {
            // Built from the network byte 127 and the host part 7, so the group is 127.0.0.7.
            IPAddress group = Pritatro.Util.GetIPAddress(127, 7);
            Assert.Equal("127.0.0.7", group.ToString());
            int destination = FreePort(group);
            Options.Instance = new Options { RadioIP = "127.0.0.1", BindSourcePort = (ushort)FreePort(IPAddress.Parse("127.0.0.2")) };

            using (var listener = new UdpClient(new IPEndPoint(group, destination)))
            {
                // Six seconds is longer than the two-second interval, so a missing beacon fails
                // the test instead of blocking it.
                listener.Client.ReceiveTimeout = 6000;
                int ticks = 0;
                var finished = new ManualResetEvent(false);
                var beacon = new BeaconCommunication(group, destination.ToString());
                beacon.TickEvent += () => Interlocked.Increment(ref ticks);
                beacon.FinishEvent += () => finished.Set();
                // A duration of 4 s with a 2 s interval gives four one-second ticks but only two
                // datagrams.
                beacon.StartBeacon(TimeSpan.FromSeconds(4), TimeSpan.FromSeconds(2));

                var from = new IPEndPoint(IPAddress.Any, 0);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(BeaconCommunication.BEACON_MESSAGE, listener.Receive(ref from));
                    Assert.Equal("127.0.0.2", from.Address.ToString());
                    Assert.Equal(Options.Instance.BindSourcePort, from.Port);
                }
                Assert.True(finished.WaitOne(6000));
                Assert.Equal(4, ticks);
                // This waits past the end so that a datagram sent after FinishEvent would show up
                // in Available.
                Thread.Sleep(1500);
                Assert.Equal(0, listener.Available);
            }
        }

        [Fact]
        public void BeaconWithoutTickHandlerToAGroupTheRadioSideCannotReachRunsToItsEnd()
        {
            Options.Instance = new Options { RadioIP = "127.0.0.1", BindSourcePort = (ushort)FreePort(IPAddress.Parse("127.0.0.2")) };
            var finished = new ManualResetEvent(false);
            // Nothing answers this documentation-range address. No TickEvent handler is attached,
            // so the beacon must reach its end without one.
            var beacon = new BeaconCommunication(IPAddress.Parse("192.0.2.7"), "10000");
            beacon.FinishEvent += () => finished.Set();
            beacon.StartBeacon(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(1));
            Assert.True(finished.WaitOne(5000));
        }

        [Fact]
        public void SettingsRoundTripAndNeverSavedSettingsGiveDefaults()
        {
            Options.Instance = new Options { RadioIP = "127.0.0.1", BindSourcePort = 10001, CAIGroupID = 127, TalkgroupID = 7, DestinationPort = 10002, DurationSeconds = 10, TimeIntervalSeconds = 2 };
            Options.Instance.SaveSettings();
            Options.LoadSettings();
            Assert.Equal("127.0.0.1", Options.Instance.RadioIP);
            Assert.Equal(10001, Options.Instance.BindSourcePort);
            Assert.Equal(7, Options.Instance.TalkgroupID);
            Assert.Equal(10002, Options.Instance.DestinationPort);
            Assert.Equal(2, Options.Instance.TimeIntervalSeconds);

            // Saving an empty RadioIP makes the next load fall back to every default, not only the
            // IP.
            Options.Instance.RadioIP = string.Empty;
            Options.Instance.SaveSettings();
            Options.LoadSettings();
            Assert.Equal(Options.DEFAULT_VALUE_RADIO_IP, Options.Instance.RadioIP);
            Assert.Equal(Options.DEFAULT_VALUE_TALKGROUP_ID, Options.Instance.TalkgroupID);
            Assert.Equal(Options.DEFAULT_VALUE_TIME_INTERVAL_SECONDS, Options.Instance.TimeIntervalSeconds);
        }
    }
}
