// Stand-in for the radio the PC is wired to (a device, not rebuilt). It accepts the XNL link
// (the Garlevik.Xnl stand-in's frames over TCP), acknowledges each XCMP message, answers the RSSI
// status request with the RSSI it was started with and takes TX control (key-up and de-key).
// When silent it still takes the link but sends no acknowledgement and no reply. The XCMP bytes
// are written here by hand, apart from the code under test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Xnl.Messages;

namespace RadioStandIn
{
    public class Radio
    {
        /// <summary>
        /// The radio's XNL address; each PC that connects gets the next free one after it.
        /// </summary>
        private const ushort RadioAddress = 1;

        private readonly double _rssi;
        private readonly bool _silent;
        private readonly TextWriter _log;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;
        private int _nextAddress = RadioAddress;

        /// <param name="rssi">RSSI in dBm reported to every RSSI request, e.g. -80.5.</param>
        /// <param name="silent">Take the link but never acknowledge or answer.</param>
        /// <param name="log">Gets one line per received XCMP message and per event.</param>
        public Radio(double rssi, bool silent, TextWriter log)
        {
            _rssi = rssi;
            _silent = silent;
            _log = log;
        }

        /// <summary>
        /// Milliseconds the radio takes before each reply (the acknowledgement is not delayed).
        /// </summary>
        public int ReplyDelay { get; set; }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Start(IPAddress address, int port)
        {
            _listener = new TcpListener(address, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                _clients.ForEach(c => c.Close());
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            Stream stream = client.GetStream();
            try
            {
                XnlMessage message;
                while ((message = XnlMessage.Read(stream)) != null)
                {
                    if (message.Opcode == XnlOpcode.ConnectRequest)
                    {
                        ushort address = (ushort)Interlocked.Increment(ref _nextAddress);
                        _log.WriteLine("XNL link from {0}, address {1}", client.Client.RemoteEndPoint, address);
                        Write(stream, XnlOpcode.ConnectReply, address, 0, new byte[0]);
                        // System map: the radio (device type 1, RF transceiver) and the PC (0).
                        Write(stream, XnlOpcode.SysmapBroadcast, address, 0, new byte[] { 0, (byte)RadioAddress, 1, (byte)(address >> 8), (byte)address, 0 });
                    }
                    else if (message.Opcode == XnlOpcode.Data && message.Payload.Length >= 2)
                    {
                        _log.WriteLine("XCMP in: {0}", BitConverter.ToString(message.Payload));
                        if (!_silent)
                        {
                            Write(stream, XnlOpcode.DataAck, message.Source, message.TransactionId, new byte[0]);
                            byte[] reply = Answer(message.Payload);
                            if (reply != null)
                            {
                                Thread.Sleep(ReplyDelay);
                                Write(stream, XnlOpcode.Data, message.Source, 0, reply);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The PC closed the link or the radio was stopped.
            }
            finally
            {
                client.Close();
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                _log.WriteLine("XNL link closed");
            }
        }

        /// <summary>
        /// The XCMP reply to a request, or null when the radio sends none.
        /// </summary>
        private byte[] Answer(byte[] request)
        {
            int opcode = (request[0] << 8) | request[1];
            if (opcode == 0x000E && request.Length >= 3 && request[2] == 2)
            {
                // RSTATUS, ReadRssi: RSTATUSR, success, condition, whole dB, then 1/256 dB, sign
                // dropped (-80.5 gives 80, 128).
                double rssi = Math.Abs(_rssi);
                _log.WriteLine("RSSI {0} dBm", -rssi);
                return new byte[] { 0x80, 0x0E, 0, 2, (byte)rssi, (byte)((rssi - Math.Floor(rssi)) * 256) };
            }
            if (opcode == 0x0415 && request.Length >= 4)
            {
                // KEYREQ: function 1 keys up, 2 de-keys. Reply KEYREP: success, function, mode.
                _log.WriteLine(request[2] == 1 ? "TX keyed up" : "TX de-keyed");
                return new byte[] { 0x84, 0x15, 0, request[2], request[3] };
            }
            return null;
        }

        private void Write(Stream stream, XnlOpcode opcode, ushort destination, ushort transactionId, byte[] payload)
        {
            byte[] data = new XnlMessage(opcode, destination, payload) { Source = RadioAddress, TransactionId = transactionId }.ToBytes();
            stream.Write(data, 0, data.Length);
        }
    }
}
