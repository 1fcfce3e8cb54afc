using System;
using System.Collections.Generic;
using System.Net;
using Garlevik.Lrrp.Exceptions;
using Garlevik.Lrrp.Helpers;
using Garlevik.Lrrp.Model;

namespace Garlevik.Lrrp.Controller
{
    /// <summary>
    /// Sends LRRP location requests over UDP to the radios' LRRP port and raises the reports that
    /// come back. Each request id maps back to the state the caller passed with the request.
    /// </summary>
    public class LocationController
    {
        #region Fields
        private readonly object _lock = new object();
        private UdpListener _listener;
        private IPAddress _address;
        private uint _lastRequestId;
        /// <summary>
        /// State of each request still waiting for reports, by request id.
        /// </summary>
        private readonly Dictionary<uint, object> _states = new Dictionary<uint, object>();
        /// <summary>
        /// Request id of the running triggered request, by radio address.
        /// </summary>
        private readonly Dictionary<string, string> _storedIds = new Dictionary<string, string>();
        #endregion

        #region Events
        /// <summary>
        /// Raised with an LRRP error code, e.g. when a report cannot be parsed or a send fails.
        /// </summary>
        public event ErrorDelegate OnError;
        /// <summary>
        /// Raised with each immediate report (LrrpImmediateReport).
        /// </summary>
        public event ResponseDelegate OnImmediateReport;
        /// <summary>
        /// Raised with each triggered report (LrrpTriggeredReport) and with the answers to
        /// triggered requests (document 11) and stops (document 17).
        /// </summary>
        public event ResponseDelegate OnTriggerReport;
        #endregion

        internal LocationController() { }

        /// <summary>
        /// Gets the UDP port actually bound, or 0 when closed.
        /// </summary>
        public int LocalPort
        {
            get
            {
                var listener = _listener;
                return listener != null ? listener.LocalEndPoint.Port : 0;
            }
        }

        #region Methods
        /// <summary>
        /// Binds the address and port and listens for reports. The address is also the default
        /// destination of the requests that name none. Opening the same address and port again
        /// keeps the socket; another one replaces it. A bind failure throws.
        /// </summary>
        public void Open(IPAddress address, ushort port)
        {
            lock (_lock)
            {
                if (_listener != null && address.Equals(_address) && (port == 0 || port == _listener.LocalEndPoint.Port))
                {
                    return;
                }
                Close();
                _listener = new UdpListener(address, port, OnDatagram);
                _address = address;
            }
        }

        /// <summary>
        /// Closes the socket. Pending states and stored ids are kept.
        /// </summary>
        internal void Close()
        {
            lock (_lock)
            {
                if (_listener != null)
                {
                    _listener.Close();
                    _listener = null;
                }
            }
        }

        public void SendImmediateRequest(RequestFlags flags, object state)
        {
            SendImmediateRequest(flags, DefaultDestination(), state);
        }

        public void SendImmediateRequest(RequestFlags flags, string ip, object state)
        {
            var requestId = NewRequestId(state);
            Send(MbxmlParser.Instance.GetBinarySendImmediateRequest(flags, requestId, false), ip);
        }

        public void SendTriggeredRequest(int interval, RequestFlags flags, object state)
        {
            SendTriggeredRequest(interval, flags, DefaultDestination(), state);
        }

        /// <summary>
        /// Asks the radio for a report every interval seconds until SendTriggeredStop.
        /// </summary>
        public void SendTriggeredRequest(int interval, RequestFlags flags, string ip, object state)
        {
            var requestId = NewRequestId(state);
            lock (_lock)
            {
                _storedIds[ip] = requestId;
            }
            Send(MbxmlParser.Instance.GetBinarySendTriggeredRequest(interval, flags, requestId, false), ip);
        }

        /// <summary>
        /// Stops the triggered request stored for the radio. With none stored, the stop goes out
        /// under a new request id.
        /// </summary>
        public void SendTriggeredStop(string ip)
        {
            string requestId;
            lock (_lock)
            {
                if (!_storedIds.TryGetValue(ip, out requestId))
                {
                    requestId = NewRequestId(null);
                }
            }
            Send(MbxmlParser.Instance.GetBinarySendTriggeredStop(requestId), ip);
        }

        /// <summary>
        /// Forgets the request ids of the triggered requests.
        /// </summary>
        public void ClearStoredIds()
        {
            lock (_lock)
            {
                _storedIds.Clear();
            }
        }

        private string DefaultDestination()
        {
            var address = _address;
            return address != null ? address.ToString() : null;
        }

        /// <summary>
        /// Returns the next request id in the eight hex digit form the request builder writes,
        /// and keeps the state for its reports.
        /// </summary>
        private string NewRequestId(object state)
        {
            lock (_lock)
            {
                _lastRequestId++;
                _states[_lastRequestId] = state;
                return _lastRequestId.ToString("X8");
            }
        }

        private void Send(byte[] request, string ip)
        {
            var listener = _listener;
            if (listener == null || ip == null)
            {
                RaiseError((int)Constants.ErrorType.NotConnected);
                return;
            }
            try
            {
                listener.Send(request, new IPEndPoint(IPAddress.Parse(ip), Constants.LrrpPort));
            }
            catch (Exception)
            {
                RaiseError((int)Constants.ErrorType.SocketSendDataError);
            }
        }

        private void OnDatagram(byte[] data, IPEndPoint sender)
        {
            try
            {
                var report = MbxmlParser.Instance.Parse(data);
                if (report == null)
                {
                    return;
                }
                report.RadioID = MbxmlParser.Instance.GetRadioID(sender.Address.ToString());

                object state;
                lock (_lock)
                {
                    _states.TryGetValue(report.RequestID, out state);
                    // An immediate request gets one report, and a stop answer ends the
                    // triggered request.
                    if (report is LrrpImmediateReport || report.DocumentId == 17)
                    {
                        _states.Remove(report.RequestID);
                    }
                }

                if (report is LrrpImmediateReport)
                {
                    OnImmediateReport?.Invoke(report, state);
                }
                else
                {
                    OnTriggerReport?.Invoke(report, state);
                }
            }
            catch (MbXmlParserException ex)
            {
                RaiseError(ex.ErrorCode);
            }
            catch (Exception)
            {
                RaiseError((int)Constants.ErrorType.UnknownError);
            }
        }

        private void RaiseError(int error)
        {
            try
            {
                OnError?.Invoke(error);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
