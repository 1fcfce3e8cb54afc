using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Xcmp;
using Garlevik.Xcmp.Messages;
using Garlevik.Xnl;
using RadioStandIn;
using Xunit;

namespace Tests.XcmpLink
{
    public class XcmpTests : System.IDisposable
    {
        private const int Wait = 15000;
        private readonly StringWriter _log = new StringWriter();
        private readonly TextWriter _syncLog;
        private readonly Garlevik.Xcmp.Xcmp _xcmp = new Garlevik.Xcmp.Xcmp();
        private readonly List<XcmpError> _errors = new List<XcmpError>();
        private Radio _radio;

        public XcmpTests()
        {
            _syncLog = TextWriter.Synchronized(_log);
            // Errors are raised on the link's threads, so the list is locked.
            _xcmp.OnError += e => { lock (_errors) _errors.Add(e); };
        }

        public void Dispose()
        {
            _xcmp.Disconnect();
            _radio?.Stop();
        }

        private void ConnectToRadio(bool silent)
        {
            _radio = new Radio(-80.5, silent, _syncLog);
            // Port 0 lets the system choose; the chosen port is read back from _radio.Port.
            _radio.Start(IPAddress.Loopback, 0);
            bool connected = false;
            _xcmp.OnConnect += () => connected = true;
            _xcmp.Connect("127.0.0.1", _radio.Port, "<XNL_AUTH_KEY>", "9E3779B9");
            // Connect returns only after the handshake, so the flag is already set here.
            Assert.True(connected && _xcmp.IsConnected);
        }

        [Fact]
        public void RequestsGoOutInTheirLayoutAndRssiReplyIsRead()
        {
            ConnectToRadio(false);
            // One signal per request below, counted only on successful delivery.
            var acks = new CountdownEvent(9);
            MessageSendStatusDelegate acked = (m, s) => { if (s == SendStatus.Success) acks.Signal(); };
            _xcmp.DeviceDiscovery.SendXcmpRssiRequest(null, acked);
            _xcmp.RFOperation.SendXcmpTxCtrlRequest(TXControlFunction.TxPortD, 0, acked);
            _xcmp.RFOperation.SendXcmpTxCtrlRequest(TXControlFunction.TxPTT, 0, acked);
            _xcmp.DeviceDiscovery.SendVerInfoRequest(VerInfoDeviceType.RFBand, 1, null, acked);
            _xcmp.DeviceOperation.SendDevMgmtRequest(DeviceType.OptionBoard, GobFunction.Start, 5, 1, acked);
            _xcmp.DeviceOperation.SendXcmpShutDownRequest(ShutDownFunction.ResetDevice, ShutdownReason.RemoteCommandReceived, 1, acked);
            _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.ImmediateDataUnit, DataProtocol.Lrrp, 7, 1,
                new byte[] { 0xAA, 0xBB }, RemoteAddressType.GarlevikID, 0x123456, 4001, null, acked);
            _xcmp.DataTransfer.SendXcmpDataBroadcast(DataSessionState.Start, 7, GobFlashMessageType.HEX_data, 1, new byte[] { 0xCC }, acked);
            _xcmp.Send(new XcmpDisplayTextRequest { Token = DispTxtToken.Region1, DataField = new byte[] { 0x41 } }, acked, null);
            Assert.Equal(0x123456, new XcmpDestinationAddress { GarlevikID = 0x123456 }.GarlevikID);
            Assert.True(acks.Wait(Wait));
            string log;
            // Writers go through _syncLog, so reading under its lock keeps out a write in
            // progress.
            lock (_syncLog) log = _log.ToString();
            // Expected bytes in the order sent. In the data request, 0x123456 appears as 12-34-56
            // and port 4001 as 0F-A1.
            foreach (string bytes in new[] { "00-0E-02", "04-15-01-00", "04-15-02-00", "00-0F-63", "04-28-03-07-05", "04-0A-02-03",
                "04-1D-03-00-07-00-02-AA-BB-01-03-12-34-56-0F-A1", "B4-1D-10-07-01-00-01-CC", "04-01-00-01-41" })
            {
                // Carriage returns are removed so the check passes on any line ending.
                Assert.Contains("XCMP in: " + bytes + "\n", log.Replace("\r", ""));
            }

            var reply = new XcmpRadioStatusReply();
            reply.Read(new byte[] { 0x80, 0x0E, 0, 2, 80, 64 });
            Assert.Equal(StatusCondition.ReadRssi, reply.Condition);
            Assert.Equal(-80.25, reply.Rssi);
            // The same reply object is read again, and the new message replaces the earlier
            // fields.
            reply.Read(new byte[] { 0x80, 0x0E, 0, 14, 0, 0x12, 0x34, 0x56 });
            Assert.Equal(new[] { 0x123456, 0x123456 }, new[] { reply.RadioID, reply.RadioID });
        }

        [Fact]
        public void RssiRepliesComeBackWithTheStateOfTheirRequest()
        {
            ConnectToRadio(false);
            var results = new List<object>();
            var received = new List<XcmpMessage>();
            var done = new CountdownEvent(2);
            _xcmp.OnRssiResult += (rssi, state) => { Assert.Equal(-80.5, rssi); results.Add(state); };
            _xcmp.OnMessageReceived += (message, state) => { received.Add(message); done.Signal(); };
            _xcmp.DeviceDiscovery.SendXcmpRssiRequest("first", null);
            _xcmp.DeviceDiscovery.SendXcmpRssiRequest("second", null);
            Assert.True(done.Wait(Wait));
            // Each result carries the state of its own request, in request order.
            Assert.Equal(new object[] { "first", "second" }, results);
            Assert.All(received, m => Assert.IsType<XcmpRadioStatusReply>(m));
            Assert.Empty(_errors);
        }

        [Fact]
        public void SilentRadioGivesNoAckAndNoResult()
        {
            ConnectToRadio(true);
            var status = new List<SendStatus>();
            var sent = new ManualResetEvent(false);
            bool result = false;
            _xcmp.OnRssiResult += (rssi, state) => result = true;
            _xcmp.DeviceDiscovery.SendXcmpRssiRequest(null, (m, s) => { status.Add(s); sent.Set(); });
            Assert.True(sent.WaitOne(Wait));
            // A silent radio yields exactly one NoAck status for the send and never an RSSI
            // result.
            Assert.Equal(new[] { SendStatus.NoAck }, status.ToArray());
            Assert.False(result);
        }

        [Fact]
        public void UnreachableOrMuteRadioRaisesConnectErrors()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            bool connected = false;
            _xcmp.OnConnect += () => connected = true;
            // The listener takes the TCP connection but never answers the link's connection request.
            _xcmp.Connect("127.0.0.1", port, "<XNL_AUTH_KEY>", "9E3779B9");
            // With the listener stopped, the second attempt fails at the network level; the two
            // errors must come in this order.
            listener.Stop();
            _xcmp.Connect("127.0.0.1", port, "<XNL_AUTH_KEY>", "9E3779B9");
            Assert.Equal(new[] { XcmpError.CONNECTION_TIMEOUT, XcmpError.NETWORK }, _errors.ToArray());
            Assert.False(connected || _xcmp.IsConnected);
        }
    }
}
