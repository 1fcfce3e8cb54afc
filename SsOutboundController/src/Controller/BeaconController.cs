/*
 * Listens for UDP datagrams on the local interface linked to the configured radio address, and
 * raises an event when a datagram's text is exactly BEACON. Listen resolves that interface and
 * binds to BindBeaconPort from Options.Instance. It then starts an asynchronous receive, and each
 * callback re-arms the next one, so the loop runs until Disconnect closes the socket. The callback
 * and Disconnect share one lock: a disconnect waits for any callback in progress, and later
 * callbacks find a null client and stop.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using SsOutboundController.Model;
using System.Windows.Forms;

namespace SsOutboundController.Controller
{
    public class BeaconController
    {
        #region Fields

        private UdpClient _udpClient;
        private IPAddress _ipRadioInterface;

        public delegate void BeaconMessageArrivedDelegate();
        public event BeaconMessageArrivedDelegate OnBeaconMessageArrived;

        private static BeaconController _instance;

        private object lockThis = new object();

        #endregion

        public const String BEACON_MESSAGE = "BEACON";

        #region Properties

        public static BeaconController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BeaconController();
                }
                return _instance;
            }
        }

        #endregion

        #region Public methods

        public void Disconnect()
        {
            try
            {
                lock (lockThis)
                {
                    if (_udpClient != null && _udpClient.Client != null)
                    {
                        _udpClient.Close();
                        _udpClient = null;
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns quietly without a socket if the radio address cannot be resolved to a local
        /// interface or the bind fails. In that case no beacon event ever fires and the caller gets
        /// no error.
        /// </summary>
        public void Listen()
        {
            var localEndPoint = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                _ipRadioInterface = IPAddress.Parse(Pritatro.Util.GetInterfaceFromRadioIP(Options.Instance.RadioIp));
            }
            catch (Exception)
            {
                // Invalid radio IP.
                return;
            }

            localEndPoint = new IPEndPoint(_ipRadioInterface, Options.Instance.BindBeaconPort);

            try
            {
                _udpClient = new UdpClient(localEndPoint);
            }
            catch (Exception)
            {
                _udpClient = null;
                return;
            }

            _udpClient.BeginReceive(ReceiveCallback, null);
        }

        /// <summary>
        /// Removes every subscriber but leaves the socket open; datagrams still arrive and are
        /// dropped until a handler is added again.
        /// </summary>
        public void ClearEvents()
        {
            this.OnBeaconMessageArrived = null;
        }
        #endregion

        #region Functions

        private void ReceiveCallback(IAsyncResult ar)
        {
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                lock (lockThis)
                {
                    if (_udpClient != null && _udpClient.Client != null)
                    {
                        Byte[] receiveBuffer = _udpClient.EndReceive(ar, ref endPoint);
                        // The next receive is armed before decoding and raising the event, so the
                        // following datagram is still awaited if a handler throws.
                        _udpClient.BeginReceive(ReceiveCallback, null);

                        String message = Encoding.Default.GetString(receiveBuffer);
                        
                        // The match is exact and case-sensitive, so a datagram reading
                        // "BEACON\r\n" or "beacon" raises nothing. Handlers run on a pool thread
                        // inside the lock, so a Disconnect from another thread waits until they
                        // return.
                        if (message.Equals(BEACON_MESSAGE) && this.OnBeaconMessageArrived != null)
                            this.OnBeaconMessageArrived.Invoke();

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in receiving or in a handler appear in a message box instead of
                // propagating. If EndReceive itself throws, the line that re-arms the receive is
                // never reached.
                MessageBox.Show(ex.Message);
            }

        }

        #endregion
    }
}
