/*
 * Sends a fixed UDP payload to one address and port on a repeating schedule for a set total time,
 * driven by a one-second System.Threading.Timer. StartBeacon sets two countdowns and starts the
 * timer. Each Tick counts both down by a second and raises TickEvent, calls SendBeacon when the
 * interval reaches zero, and calls StopBeacon then FinishEvent when the total reaches zero. The
 * socket is bound lazily from Options.Instance on the first send and is closed and dropped by
 * StopBeacon, so each run opens a fresh one.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace SiteSurveyBeacon
{
    public class BeaconCommunication
    {

        private UdpClient udpClient;
        private IPAddress ipAddress;
        private string destinationPort;
        private Timer TickTimer;
        private double _interval;
        private double _totalTime;
        private double _intervalRemaining;
        /// <summary>
        /// Payload sent unchanged by every beacon.
        /// </summary>
        public static byte[] BEACON_MESSAGE = new byte[] { 0x42, 0x45, 0x41, 0x43, 0x4F, 0x4E };
        public event TimeFinishedDelegate FinishEvent;   
        public event TimeFinishedDelegate TickEvent;
        public delegate void TimeFinishedDelegate();

        /// <summary>
        /// Only stores the target; no socket is opened until the first send, and the port string
        /// must parse as an integer by then.
        /// </summary>
        public BeaconCommunication(IPAddress ipAddress, string port)
        {
            this.ipAddress = ipAddress;
            this.destinationPort = port;
        }

        public void StopBeacon(object state)
        {
            // Parks the timer without disposing it, so StartBeacon can
            // restart the same instance.
            TickTimer.Change(Timeout.Infinite, Timeout.Infinite);
            
            try
            {
                this.udpClient.Close();
            }
            catch (Exception)
            {

            }
            this.udpClient = null;
        }

        /// <summary>
        /// Both spans become whole-second countdowns. The due time of 0 runs the first tick at
        /// once, so with a 15 s interval and a 600 s duration a beacon goes out on the 15th tick
        /// and the run ends on the 600th. An existing timer is restarted rather than recreated.
        /// </summary>
        public void StartBeacon(TimeSpan beaconTimeDuring, TimeSpan beaconTimeEvery)
        {
            this._interval = beaconTimeEvery.TotalSeconds;
            this._totalTime = beaconTimeDuring.TotalSeconds;
            this._intervalRemaining = this._interval;
            if(this.TickTimer == null)
                this.TickTimer = new Timer(Tick, null, 0, 1000);
            else
                TickTimer.Change(0, 1000);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so TickEvent and FinishEvent handlers are not called on
        /// the UI thread.
        /// </summary>
        private void Tick(object state)
        {
            _totalTime--;
            _intervalRemaining--;
            TickEvent?.Invoke();
            if (_intervalRemaining == 0)
            {
                _intervalRemaining = _interval;
                SendBeacon(null);
            }

            if (_totalTime == 0)
            {
                StopBeacon(null);
                FinishEvent?.Invoke();
            }
        }

        private void SendBeacon(Object state)
        {

            // The socket is created on first use. If binding or sending fails, this beacon is
            // skipped and the next interval tries again.
            if (this.udpClient == null)
            {
                CreateUdpClient();
                if (this.udpClient == null)
                {
                    return;
                }
            }

            IPEndPoint targetEndpoint = new IPEndPoint(this.ipAddress, int.Parse(this.destinationPort));
            try
            {
                this.udpClient.Send(BEACON_MESSAGE, BEACON_MESSAGE.Length, targetEndpoint);
            }
            catch (SocketException)
            {
            }
        }

        private void CreateUdpClient()
        {
            IPEndPoint ep;

          // The local bind address comes from the configured radio IP and the source port from
          // BindSourcePort, so Options.LoadSettings must have run first.
          ep = new IPEndPoint(IPAddress.Parse(Pritatro.Util.GetInterfaceFromRadioIP(Options.Instance.RadioIP)), Options.Instance.BindSourcePort);
          try
          {
            udpClient = new UdpClient(ep);
          }
          catch (Exception)
          {
            udpClient = null;
          }
        }
    }
}
