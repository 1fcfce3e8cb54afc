// Stand-in for the MNIS server and the radios behind it. It speaks the TCP control link the
// program's Garlevik.Mnis client speaks (version query, keep-alive, register and deregister of
// the LRRP port) and answers the LRRP requests the program sends to radio addresses
// <CAI network>.<radio id as 3 bytes>, sending the reports from the radio's address to the
// registered port. Written from the program's side; it is not the server's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LrrpStandIn;

namespace MnisStandIn
{
    /// <summary>
    /// A radio the server reaches: its id, its RSSI in dBm and its position (null: no fix).
    /// </summary>
    public class RadioUnit
    {
        public int Id { get; set; }
        public double Rssi { get; set; }
        internal LrrpFix Fix { get; set; }

        /// <summary>
        /// Reads ID:RSSI[:LAT,LON,ALT[,RADIUS[,CONFIDENCE]]], e.g. 5:-85:59.91,10.75,23.
        /// </summary>
        public static RadioUnit Parse(string value)
        {
            string[] parts = value.Split(':');
            var radio = new RadioUnit
            {
                Id = int.Parse(parts[0], CultureInfo.InvariantCulture),
                Rssi = double.Parse(parts[1], CultureInfo.InvariantCulture)
            };
            if (radio.Id < 1 || radio.Id > 0xFFFFFF || radio.Rssi > -56 || parts.Length > 3)
            {
                throw new FormatException("bad radio " + value);
            }
            if (parts.Length == 3)
            {
                double[] p = parts[2].Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                radio.Fix = new LrrpFix
                {
                    Latitude = p[0],
                    Longitude = p[1],
                    Altitude = p[2],
                    Radius = p.Length > 3 ? p[3] : 10,
                    AltitudeAccuracy = p.Length > 3 ? p[3] : 10,
                    Confidence = p.Length > 4 ? (byte)p[4] : (byte)68
                };
            }
            return radio;
        }
    }

    /// <summary>
    /// The control link and the radios. StopControlLink resets the link as a failed server does
    /// and takes the radios' route down until StartControlLink.
    /// </summary>
    public class MnisServer : IDisposable
    {
        #region Control link frames
        private const byte VersionQueryRequest = 0x80;
        private const byte KeepAliveRequest = 0x82;
        private const byte RegisterRequest = 0x84;
        private const byte DeregisterRequest = 0x86;
        /// <summary>Control interface versions (current, oldest) the client sends and expects.</summary>
        private const ushort InterfaceVersion = 1;
        /// <summary>The server software version the program checks (2.31, revision 283).</summary>
        private const byte SwMajor = 2;
        private const byte SwMinor = 31;
        private const ushort SwRevision = 283;
        private const byte StatusAccepted = 1;
        private const byte StatusRefused = 0;
        #endregion

        private readonly IPAddress _ip;
        private readonly int _requestedPort;
        private readonly byte _caiNetwork;
        private readonly int _lrrpPort;
        private readonly int _airDelay;
        private readonly List<RadioUnit> _radios;
        private readonly object _lock = new object();
        private readonly List<ushort> _registeredPorts = new List<ushort>();
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private readonly List<UdpClient> _radioSockets = new List<UdpClient>();
        private readonly Dictionary<string, Timer> _series = new Dictionary<string, Timer>();
        private TcpListener _listener;
        private bool _linkUp;
        private bool _disposed;

        public MnisServer(IPAddress ip, int port, byte caiNetwork, int lrrpPort, int airDelay, IEnumerable<RadioUnit> radios)
        {
            _ip = ip;
            _requestedPort = port;
            _caiNetwork = caiNetwork;
            _lrrpPort = lrrpPort;
            _airDelay = airDelay;
            _radios = radios.ToList();
            Log = Console.Out;
        }

        /// <summary>The control link's port (the bound one when 0 was asked for).</summary>
        public int Port { get; private set; }

        public TextWriter Log { get; set; }

        /// <summary>
        /// The radio's address: the CAI network, then the id in three bytes.
        /// </summary>
        public IPAddress RadioAddress(int id)
        {
            return new IPAddress(new[] { _caiNetwork, (byte)(id >> 16), (byte)(id >> 8), (byte)id });
        }

        public void Start()
        {
            foreach (RadioUnit radio in _radios)
            {
                // Without address reuse (Mono's UdpClient sets it), so a second radio on the same
                // address fails here instead of taking half of the requests.
                var socket = new UdpClient(AddressFamily.InterNetwork);
                socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                socket.Client.Bind(new IPEndPoint(RadioAddress(radio.Id), _lrrpPort));
                _radioSockets.Add(socket);
                RadioUnit unit = radio;
                new Thread(() => RadioLoop(unit, socket)) { IsBackground = true }.Start();
                Write("radio {0} at {1}:{2}, RSSI {3} dBm, {4}", radio.Id, RadioAddress(radio.Id), _lrrpPort, radio.Rssi,
                    radio.Fix == null ? "no position" : string.Format("position {0}, {1}, {2} m", radio.Fix.Latitude, radio.Fix.Longitude, radio.Fix.Altitude));
            }
            StartControlLink();
        }

        public void StartControlLink()
        {
            lock (_lock)
            {
                if (_linkUp)
                {
                    return;
                }
                _listener = new TcpListener(_ip, Port != 0 ? Port : _requestedPort);
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                _linkUp = true;
                TcpListener listener = _listener;
                new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();
            }
            Write("control link listening on {0}:{1}", _ip, Port);
        }

        /// <summary>
        /// Resets every control connection, stops listening, and drops the radios' route: requests
        /// go unanswered and the triggered series end.
        /// </summary>
        public void StopControlLink()
        {
            lock (_lock)
            {
                if (!_linkUp)
                {
                    return;
                }
                _linkUp = false;
                _listener.Stop();
                foreach (TcpClient client in _clients)
                {
                    // Closing the socket itself with linger 0 sends a reset; TcpClient.Close
                    // would end the link in order.
                    client.LingerState = new LingerOption(true, 0);
                    client.Client.Close(0);
                    client.Close();
                }
                _clients.Clear();
                foreach (Timer timer in _series.Values)
                {
                    timer.Dispose();
                }
                _series.Clear();
            }
            Write("control link stopped");
        }

        public void Dispose()
        {
            StopControlLink();
            _disposed = true;
            foreach (UdpClient socket in _radioSockets)
            {
                socket.Close();
            }
        }

        #region Control link
        private void AcceptLoop(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (_lock)
                    {
                        if (!_linkUp || listener != _listener)
                        {
                            client.Close();
                            return;
                        }
                        _clients.Add(client);
                    }
                    Write("control link: client {0}", client.Client.RemoteEndPoint);
                    new Thread(() => ClientLoop(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void ClientLoop(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                var header = new byte[2];
                while (ReadFully(stream, header, 2))
                {
                    var frame = new byte[2 + (header[0] << 8 | header[1])];
                    Array.Copy(header, frame, 2);
                    if (!ReadFully(stream, frame, frame.Length - 2, 2))
                    {
                        break;
                    }
                    byte[] reply = Handle(frame);
                    if (reply != null)
                    {
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                Write("control link: client closed");
            }
            catch (Exception)
            {
                Write("control link: connection ended");
            }
            finally
            {
                lock (_lock)
                {
                    _clients.Remove(client);
                }
                client.Close();
            }
        }

        private static bool ReadFully(NetworkStream stream, byte[] buffer, int count, int offset = 0)
        {
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, offset + read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// One reply frame per request: the request's opcode plus one, its sequence number, then
        /// the answer. Unknown frames get none.
        /// </summary>
        private byte[] Handle(byte[] frame)
        {
            if (frame.Length < 3)
            {
                return null;
            }
            byte opCode = frame[2];
            switch (opCode)
            {
                case VersionQueryRequest when frame.Length >= 7:
                    Write("version query: answering interface {0}, software {1}.{2}.{3}", InterfaceVersion, SwMajor, SwMinor, SwRevision);
                    return Frame(opCode, frame, 3, 4, (byte)(InterfaceVersion >> 8), (byte)InterfaceVersion,
                        (byte)(InterfaceVersion >> 8), (byte)InterfaceVersion, SwMajor, SwMinor, (byte)(SwRevision >> 8), (byte)(SwRevision & 0xFF));
                case KeepAliveRequest:
                    Write("keep-alive");
                    return Frame(opCode, frame, 3, 0);
                case RegisterRequest when frame.Length >= 9:
                case DeregisterRequest when frame.Length >= 9:
                    {
                        var port = (ushort)(frame[7] << 8 | frame[8]);
                        bool accepted;
                        lock (_lock)
                        {
                            // A port stays registered until deregistered, across connections; a
                            // second registration of it is refused.
                            accepted = _registeredPorts.Contains(port) == (opCode == DeregisterRequest);
                            if (accepted && opCode == RegisterRequest)
                            {
                                _registeredPorts.Add(port);
                            }
                            else if (accepted)
                            {
                                _registeredPorts.Remove(port);
                            }
                        }
                        Write("LRRP port {0} {1}: {2}", port, opCode == RegisterRequest ? "registration" : "deregistration", accepted ? "accepted" : "refused");
                        return Frame(opCode, frame, 3, 4, accepted ? StatusAccepted : StatusRefused);
                    }
                default:
                    Write("control link: unknown frame 0x{0:X2}, not answered", opCode);
                    return null;
            }
        }

        /// <summary>
        /// A reply frame: length, opcode + 1, the request's bytes [from, from + count), the rest.
        /// </summary>
        private static byte[] Frame(byte requestOpCode, byte[] request, int from, int count, params byte[] rest)
        {
            var frame = new byte[3 + count + rest.Length];
            frame[0] = (byte)((frame.Length - 2) >> 8);
            frame[1] = (byte)(frame.Length - 2);
            frame[2] = (byte)(requestOpCode + 1);
            Array.Copy(request, from, frame, 3, count);
            Array.Copy(rest, 0, frame, 3 + count, rest.Length);
            return frame;
        }
        #endregion

        #region Radios
        private void RadioLoop(RadioUnit radio, UdpClient socket)
        {
            while (!_disposed)
            {
                IPEndPoint from = null;
                byte[] data;
                try
                {
                    data = socket.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (!_linkUp)
                {
                    Write("radio {0}: request from {1} dropped, control link stopped", radio.Id, from);
                    continue;
                }
                MbxmlRequest request = MbxmlRequest.Read(data);
                if (request == null)
                {
                    Write("radio {0}: unreadable datagram from {1}", radio.Id, from);
                    continue;
                }
                Answer(radio, socket, request, from.Address);
            }
        }

        private void Answer(RadioUnit radio, UdpClient socket, MbxmlRequest request, IPAddress requester)
        {
            string key = radio.Id + "/" + BitConverter.ToString(request.RequestId);
            switch (request.DocumentId)
            {
                case MbxmlEncoder.ImmediateRequest:
                    Write("radio {0}: immediate request {1}", radio.Id, key);
                    SendLater(radio, socket, requester, () => Report(MbxmlEncoder.ImmediateReport, radio, request.RequestId));
                    break;
                case MbxmlEncoder.TriggeredRequest:
                    {
                        int interval = Math.Max(1, request.Interval) * 1000;
                        Write("radio {0}: triggered request {1}, every {2} s", radio.Id, key, interval / 1000);
                        SendLater(radio, socket, requester, () => MbxmlEncoder.Answer(MbxmlEncoder.TriggeredAnswer, request.RequestId, MbxmlEncoder.ResultAccepted));
                        var timer = new Timer(state =>
                        {
                            if (_linkUp)
                            {
                                Send(radio, socket, requester, Report(MbxmlEncoder.TriggeredReport, radio, request.RequestId));
                            }
                        }, null, _airDelay + interval, interval);
                        lock (_lock)
                        {
                            Timer old;
                            if (_series.TryGetValue(key, out old))
                            {
                                old.Dispose();
                            }
                            _series[key] = timer;
                        }
                        break;
                    }
                case MbxmlEncoder.TriggeredStop:
                    lock (_lock)
                    {
                        Timer timer;
                        if (_series.TryGetValue(key, out timer))
                        {
                            timer.Dispose();
                            _series.Remove(key);
                        }
                    }
                    Write("radio {0}: triggered stop {1}", radio.Id, key);
                    SendLater(radio, socket, requester, () => MbxmlEncoder.Answer(MbxmlEncoder.TriggeredStopAnswer, request.RequestId, MbxmlEncoder.ResultStopAnswered));
                    break;
                default:
                    Write("radio {0}: document {1} not answered", radio.Id, request.DocumentId);
                    break;
            }
        }

        private static byte[] Report(byte documentId, RadioUnit radio, byte[] requestId)
        {
            return MbxmlEncoder.Report(documentId, requestId, radio.Fix, DateTime.UtcNow, radio.Rssi);
        }

        /// <summary>
        /// Sends after the air delay, as a radio answers over the air.
        /// </summary>
        private void SendLater(RadioUnit radio, UdpClient socket, IPAddress requester, Func<byte[]> document)
        {
            Task.Delay(_airDelay).ContinueWith(task =>
            {
                if (_linkUp)
                {
                    Send(radio, socket, requester, document());
                }
            });
        }

        /// <summary>
        /// From the radio's address to the most recently registered LRRP port on the requester's
        /// host; dropped when no port is registered.
        /// </summary>
        private void Send(RadioUnit radio, UdpClient socket, IPAddress requester, byte[] document)
        {
            ushort port;
            lock (_lock)
            {
                if (_registeredPorts.Count == 0)
                {
                    Write("radio {0}: no LRRP port registered, document {1} dropped", radio.Id, document[0]);
                    return;
                }
                port = _registeredPorts[_registeredPorts.Count - 1];
            }
            try
            {
                socket.Send(document, document.Length, new IPEndPoint(requester, port));
                Write("radio {0}: document {1} sent to {2}:{3}", radio.Id, document[0], requester, port);
            }
            catch (Exception e)
            {
                Write("radio {0}: send failed: {1}", radio.Id, e.Message);
            }
        }
        #endregion

        private void Write(string format, params object[] args)
        {
            TextWriter log = Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + string.Format(format, args));
                }
            }
        }
    }
}
