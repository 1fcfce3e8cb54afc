using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Garlevik.Lrrp.Helpers
{
    /// <summary>
    /// Delegate for received datagrams.
    /// </summary>
    internal delegate void DatagramDelegate(byte[] data, IPEndPoint sender);

    /// <summary>
    /// A bound UDP socket with a background thread that hands every received datagram to its
    /// callback. Close ends the thread.
    /// </summary>
    internal class UdpListener
    {
        private readonly UdpClient _udpClient;
        private readonly IPEndPoint _localEndPoint;
        private readonly DatagramDelegate _callback;
        private readonly Thread _thread;
        private volatile bool _closed;

        /// <summary>
        /// Binds the address and port (0 lets the system pick one) and starts listening. A bind
        /// failure throws a SocketException.
        /// </summary>
        public UdpListener(IPAddress address, ushort port, DatagramDelegate callback)
        {
            _udpClient = new UdpClient(new IPEndPoint(address, port));
            _localEndPoint = (IPEndPoint)_udpClient.Client.LocalEndPoint;
            _callback = callback;
            _thread = new Thread(Listen);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Gets the address and port actually bound.
        /// </summary>
        public IPEndPoint LocalEndPoint
        {
            get { return _localEndPoint; }
        }

        public void Send(byte[] data, IPEndPoint destination)
        {
            _udpClient.Send(data, data.Length, destination);
        }

        public void Close()
        {
            _closed = true;
            _udpClient.Close();
        }

        private void Listen()
        {
            while (!_closed)
            {
                byte[] data;
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    data = _udpClient.Receive(ref sender);
                }
                catch (Exception)
                {
                    // Close makes Receive throw; any other failure (e.g. an ICMP port unreachable
                    // reported on the socket) only skips this datagram.
                    continue;
                }
                _callback(data, sender);
            }
        }
    }
}
