// Stand-in for the maker's XNL library, which is not part of the first commit: the PC end of the
// link, a TCP connection to the radio (see XnlMessage for the frames). Each data message waits
// for the radio's acknowledgement; without one its status is NoAck.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Xnl.Messages;

namespace Garlevik.Xnl
{
    /// <summary>
    /// The device address and the key the caller hands in.
    /// </summary>
    public class XnlDevice : IXnlDevice
    {
        public XnlDevice(string ipAddress, int port, string authKey, string delta)
        {
            IPAddress = ipAddress;
            Port = port;
            AuthKey = authKey;
            Delta = delta;
        }

        public string IPAddress { get; private set; }
        public int Port { get; private set; }
        public string AuthKey { get; private set; }
        public string Delta { get; private set; }
    }

    public class XnlConnection : IXnl
    {
        /// <summary>
        /// Milliseconds to wait for the acknowledgement of a data message.
        /// </summary>
        private const int AckTimeout = 2000;
        /// <summary>
        /// Milliseconds to wait for the connection reply.
        /// </summary>
        private const int ReplyTimeout = 5000;

        private class PendingSend
        {
            public XnlMessage Message;
            public MessageSendStatusDelegate Callback;
            public Timer Timer;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<ushort, PendingSend> _pending = new Dictionary<ushort, PendingSend>();
        private TcpClient _client;
        private Stream _stream;
        private Thread _receiveThread;
        private ushort _address;
        private ushort _transactionId;

        public event XnlMessageReceivedDelegate OnMessageReceived;
        public event XnlSysmapDelegate OnSysmap;

        public bool IsConnected
        {
            get { return _stream != null; }
        }

        public ushort MasterAddress { get; private set; }

        public void Connect(IXnlDevice device)
        {
            TcpClient client = new TcpClient(AddressFamily.InterNetwork);
            try
            {
                client.Connect(System.Net.IPAddress.Parse(device.IPAddress), device.Port);
                Stream stream = client.GetStream();
                client.ReceiveTimeout = ReplyTimeout;
                // Only a bare connection request and its reply are exchanged in this stub, and the
                // device's AuthKey and Delta are never read. The XNL link itself authenticates
                // with that key and delta before the connection reply.
                byte[] request = new XnlMessage(XnlOpcode.ConnectRequest, 0, new byte[0]).ToBytes();
                stream.Write(request, 0, request.Length);
                XnlMessage reply = null;
                try
                {
                    reply = XnlMessage.Read(stream);
                }
                catch (IOException)
                {
                }
                if (reply == null || reply.Opcode != XnlOpcode.ConnectReply)
                {
                    throw new TimeoutException("The device did not answer the connection request.");
                }
                client.ReceiveTimeout = 0;
                lock (_lock)
                {
                    MasterAddress = reply.Source;
                    _address = reply.Destination;
                    _client = client;
                    _stream = stream;
                }
                _receiveThread = new Thread(() => Receive(client, stream)) { IsBackground = true };
                _receiveThread.Start();
            }
            catch (Exception)
            {
                client.Close();
                throw;
            }
        }

        public void Disconnect()
        {
            TcpClient client;
            lock (_lock)
            {
                client = _client;
                _client = null;
                _stream = null;
            }
            if (client != null)
            {
                client.Close();
            }
        }

        public void Send(XnlMessage message, MessageSendStatusDelegate callback)
        {
            Stream stream;
            ushort id;
            lock (_lock)
            {
                stream = _stream;
                id = ++_transactionId;
                message.Opcode = XnlOpcode.Data;
                message.Source = _address;
                message.TransactionId = id;
                if (stream != null)
                {
                    _pending[id] = new PendingSend
                    {
                        Message = message,
                        Callback = callback,
                        Timer = new Timer(o => Complete(id, SendStatus.NoAck), null, AckTimeout, Timeout.Infinite)
                    };
                }
            }
            if (stream == null)
            {
                if (callback != null)
                {
                    callback(message, SendStatus.Failure);
                }
                return;
            }
            try
            {
                byte[] data = message.ToBytes();
                lock (stream)
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                Complete(id, SendStatus.Failure);
            }
        }

        public void Join(int timeout)
        {
            Thread thread = _receiveThread;
            if (thread != null)
            {
                thread.Join(timeout);
            }
        }

        private void Complete(ushort id, SendStatus status)
        {
            PendingSend pending;
            lock (_lock)
            {
                if (!_pending.TryGetValue(id, out pending))
                {
                    return;
                }
                _pending.Remove(id);
            }
            pending.Timer.Dispose();
            if (pending.Callback != null)
            {
                pending.Callback(pending.Message, status);
            }
        }

        private void Receive(TcpClient client, Stream stream)
        {
            try
            {
                XnlMessage message;
                while ((message = XnlMessage.Read(stream)) != null)
                {
                    if (message.Opcode == XnlOpcode.DataAck)
                    {
                        Complete(message.TransactionId, SendStatus.Success);
                    }
                    else if (message.Opcode == XnlOpcode.Data && OnMessageReceived != null)
                    {
                        OnMessageReceived(message);
                    }
                    else if (message.Opcode == XnlOpcode.SysmapBroadcast && OnSysmap != null)
                    {
                        SysmapDevice[] devices = new SysmapDevice[message.Payload.Length / 3];
                        for (int i = 0; i < devices.Length; i++)
                        {
                            devices[i] = new SysmapDevice
                            {
                                Address = (ushort)((message.Payload[3 * i] << 8) | message.Payload[3 * i + 1]),
                                DeviceType = message.Payload[3 * i + 2]
                            };
                        }
                        OnSysmap(devices);
                    }
                }
            }
            catch (Exception)
            {
                // A closed socket ends the link.
            }
            finally
            {
                lock (_lock)
                {
                    if (_client == client)
                    {
                        _client = null;
                        _stream = null;
                    }
                }
                client.Close();
            }
        }
    }
}
