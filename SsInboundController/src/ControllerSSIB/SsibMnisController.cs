/*
 * Keeps the MNIS link for the survey: it connects through the shared MnisController, registers and
 * deregisters the RSSI port, and tracks connected and registered flags. Each request is sent, then
 * the calling thread blocks until the shared Message._respState leaves the waiting state, checking
 * every 500 ms. Success needs ANSWERED plus, for registration and deregistration, a status of 1. A
 * failure reported by MnisController clears both flags and is passed on through
 * OnMNISServerFailed, which SsibController uses to stop its timers.
 */
using System;
using System.Threading;

using Garlevik.Mnis;
using Garlevik.Mnis.Controller;


using ResponseState = Garlevik.Mnis.Util.Constants.ResponseState;
using SsInboundController.Exceptions;

namespace SsInboundController.ControllerSSIB
{
    public class SsibMnisController
    {
        #region CONSTANTS
        /// <summary>
        /// CheckVersion accepts a server only with major 2, minor 31 and one of the two revision
        /// values below.
        /// </summary>
        private const byte SwMajorVersion = 2;
        private const byte SwMinorVersion = 31;
        private const ushort SwRevisionVersion1 = 283;
        private const ushort SwRevisionVersion2 = 5000;
        private const int MNIS_PORT = 5000;
        #endregion // CONSTANTS

        #region VARIABLES
        /// <summary>
        /// Backing field for Instance; Release sets it to null.
        /// </summary>
        public static SsibMnisController _instance = null;
        public Thread _mnisThread = null;
        private bool _isConnected;
        private bool _isRegistered;
        /// <summary>
        /// Port from the last successful registration, used by the public SetupDeregPort.
        /// </summary>
        private UInt16 _port;
        #endregion // VARIABLES
        public delegate void MNISServerFailed();
        public event MNISServerFailed OnMNISServerFailed;

        #region C_TOR
        /// <summary>
        /// Each new instance after Release subscribes again to the failure event; Release drops
        /// the old instance's subscription.
        /// </summary>
        public SsibMnisController()
        {
            MnisController.Instance.MNISFailedHandler += MNISServerErrorHandler;
        }
        #endregion // C_TOR

        #region INSTANCE
        public static SsibMnisController Instance
        {
            get
            {
                // Created lazily on first access and kept until Release.
                if(_instance == null)
                {
                    _instance = new SsibMnisController();
                }
                return _instance;
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
            set { _isRegistered = value; }
        }
        #endregion // INSTANCE

        #region METHODS
        /// <summary>
        /// Connect to Mnis
        /// </summary>
        public void Connect(string ip, UInt16 port)
        {
            // The flag follows the outcome: true after a successful connect, false on failure,
            // with the exception thrown on.
            try{
                MnisController.Instance.Connect(ip, port);
                _isConnected = true;
            }
            catch (Exception e)
            {
                _isConnected = false;
                throw e;
            }
        }

        /// <summary>
        /// Disconnect from Mnis
        /// </summary>
        public void Disconnect()
        {
            try
            {

                // The underlying disconnect is called only when flagged connected; if it throws,
                // the flag stays true.
                if (_isConnected)
                {
                    MnisController.Instance.Disconnect();
                    
                }
                _isConnected = false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void ClearEvents()
        {
            OnMNISServerFailed = null;
        }

        /// <summary>
        /// Throws SsibException with code -2 when registration fails, leaving IsRegistered false;
        /// when already registered it only sets the flag.
        /// </summary>
        public void MnisSetup(UInt16 port)
        {
            bool isPortRegistered = false;

            // REG PORT 
            if (!_isRegistered)
            {
                
                isPortRegistered = SetupRegPort(port);
            }
            else
            {
                isPortRegistered = true;
            }

            if(!isPortRegistered){
                _isRegistered = false;
                throw new SsibException("Can't Register Port", -2);
            }
            _isRegistered = true;
        }

        /// <summary>
        /// Returns false on any exception, on a state other than ANSWERED, or on a status other
        /// than 1. It does not change IsRegistered, which callers clear.
        /// </summary>
        public bool SetupDeregPort()
        {
            try
            {
                MnisController.Instance.SendRSSIDeregistrationRequest(_port);
                // wait to check the response from busy to success or failed
                while (MnisController.Instance.Message._respState == ResponseState.WAITING_FOR_RSSI_DEREG_RESPONSE)
                {
                    Thread.Sleep(500);
                }

                // if it was a success and registration status was a success
                if ((MnisController.Instance.Message._respState == ResponseState.ANSWERED)
                    && CheckRegDeregStatus())
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Release()
        {
            // Removes this instance's failure subscription, so only an instance built by a later
            // Instance access is notified.
            MnisController.Instance.MNISFailedHandler -= MNISServerErrorHandler;
            _instance = null;
        }

        #region PRIVATE_METHODS

        /// <summary>
        /// Returns true only for an ANSWERED reply whose version passes CheckVersion; any exception
        /// gives false.
        /// </summary>
        private bool SetupCheckMnisVersion()
        {
            // do it in a try
            try
            {
                MnisController.Instance.SendMNISControlInterfaceVersionQuery();
                // wait to check the response from busy to success or failed
                while(MnisController.Instance.Message._respState == ResponseState.WAITING_FOR_QUERY_RESPONSE)
                {
                    Thread.Sleep(500);
                }

                // if it was a success and version was correct
                if((MnisController.Instance.Message._respState == ResponseState.ANSWERED)
                    && CheckVersion())
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Example: the first reply is ANSWERED with status 0, so the port is deregistered and
        /// SetupRegPort runs again with retry false. A second rejection returns false, so at most
        /// two registration requests are sent.
        /// </summary>
        private bool SetupRegPort(UInt16 port, bool retry = true)
        {
            // do it in a try
            try
            {
                MnisController.Instance.SendRSSIRegistrationRequest(port);
                // wait to check the response from busy to success or failed
                while (MnisController.Instance.Message._respState == ResponseState.WAITING_FOR_RSSI_REG_RESPONSE)
                {
                    Thread.Sleep(500);
                }

                if (MnisController.Instance.Message._respState == ResponseState.ANSWERED)
                {
                    // A successful reply with a rejected status triggers a deregistration, then
                    // one new registration attempt.
                    if (CheckRegDeregStatus())
                    {
                        // Stored only on success, for later deregistration.
                        _port = port;
                        return true;
                    }
                    else
                    {
                        if(retry && SetupDeregPort(port))
                        {
                            return SetupRegPort(port, false);
                        }
                        return false;
                    }
                }
                // Any state other than ANSWERED after the wait counts as a refusal.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same steps as the public SetupDeregPort but for a given port; used by the retry in
        /// SetupRegPort.
        /// </summary>
        private bool SetupDeregPort(UInt16 port)
        {
            // do it in a try
            try
            {
                MnisController.Instance.SendRSSIDeregistrationRequest(port);
                // wait to check the response from busy to success or failed
                while (MnisController.Instance.Message._respState == ResponseState.WAITING_FOR_RSSI_DEREG_RESPONSE)
                {
                    Thread.Sleep(500);
                }

                // if it was a success and registration status was a success
                if ((MnisController.Instance.Message._respState == ResponseState.ANSWERED)
                    && CheckRegDeregStatus())
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Example: 2.31 with revision 283 passes; 2.31 with any revision other than the two listed
        /// fails.
        /// </summary>
        private bool CheckVersion()
        {
            if ((MnisController.Instance.Message._swMajorVersion == SwMajorVersion)
                && (MnisController.Instance.Message._swMinorVersion == SwMinorVersion)){
                if ((MnisController.Instance.Message._swRevisionVersion == SwRevisionVersion1)
                    || (MnisController.Instance.Message._swRevisionVersion == SwRevisionVersion2))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckRegDeregStatus()
        {
            // Only the value 1 counts as success; any other status fails both registration and
            // deregistration.
            if (MnisController.Instance.Message._regDeregStatus == 1)
            {
                return true;
            }
            return false;
        }

        private void MNISServerErrorHandler()
        {
            // Flags are cleared before subscribers run, so their handlers and the next
            // GeneralConnection see a disconnected, unregistered link.
            _isConnected = false;
            _isRegistered = false;
            if (OnMNISServerFailed != null)
            {
                OnMNISServerFailed();
            }
        }
        #endregion // PRIVATE_METHODS

        #endregion // METHODS
    }
}
