using Garlevik.Lrrp;
using Garlevik.Lrrp.Model;

namespace SsOutboundController.Controller
{
    /// <summary>
    /// Handles commands to LRRP Controller.
    /// </summary>
    public class SsLrrpController
    {
        #region Campos
        /// <summary>
        /// These callbacks are static and shared, so each new request replaces the callback of the
        /// one before it and reports always go to the most recent caller.
        /// </summary>
        private static SsLrrpController _instance;
        private static ErrorDelegate _errorCallBack;
        private static ResponseDelegate _responseCallback, _answerCallback;
        #endregion //Campos

        #region Constructor
        /// <summary>
        /// Runs once, on first access to Instance, so the library events are subscribed to a single
        /// time for the whole process. Triggered reports, and the answers that come with them, go
        /// to the response callback as well as to the answer callback.
        /// </summary>
        private SsLrrpController()
        {
            LrrpInstance.LocationController.OnError += OnError;
            LrrpInstance.LocationController.OnImmediateReport += OnStatusResponse;
            LrrpInstance.LocationController.OnTriggerReport += OnStatusResponse;
            LrrpInstance.LocationController.OnTriggerReport += OnAnswerResponse;
        }
        #endregion //Constructor

        #region Propiedades
        /// <summary>
        /// Gets the singleton instance of the LRRP controller.
        /// </summary>
        /// <returns>The singleton instance of the LRRP controller.</returns>
        public static SsLrrpController Instance
        {
            // The first access creates the instance and hooks the location controller events.
            get { return _instance ?? (_instance = new SsLrrpController()); }
        }

        /// <summary>
        /// Lrrp Definition.
        /// </summary>
        private ILrrp LrrpInstance
        {
            get { return Lrrp.Instance; }
        }
        #endregion //Propiedades

        #region Metodos Miembros
        /// <summary>
        /// Stablishes Lrrp Connection.
        /// </summary>
        /// <param name="ip">Ip from Lrrp</param>
        /// <param name="port">Port from Lrrp</param>
        /// <param name="callback">Function to execute when an error comes back.</param>
        public void Connect(string ip, ushort port, ErrorDelegate callback)
        {
            try
            {
                // The address is checked before the callback, so an invalid address reports
                // "Invalid Ip Address" even when the callback is also null.
                if (Util.IsValidIP(ip))
                {
                    if (callback == null) { throw new System.ArgumentException("Lrrp Error: Function callback null."); }
                    // Stored before Open so that errors raised while opening already reach the
                    // caller.
                    _errorCallBack = callback;
                    LrrpInstance.LocationController.Open(System.Net.IPAddress.Parse(ip), port);
                }
                else { throw new System.ArgumentException("Lrrp Error: Invalid Ip Address."); }
            }
            catch (System.Exception e)
            {
                // Any failure tears down the connection and clears callbacks; a failure during
                // that teardown is ignored so the original exception is the one rethrown.
                try
                {
                    Disconnect();
                }
                catch (System.Exception)
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Disconnects Lrrp.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (LrrpInstance != null)
                {
                    LrrpInstance.Disconnect();
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs even when Disconnect throws. The answer callback is left in place.
                _errorCallBack = null;
                _responseCallback = null;
            }
        }

        /// <summary>
        /// Sends Immediate Request LRRP once.
        /// </summary>
        /// <param name="callback">Function to execute when response come back.</param>
        /// <param name="state">State in which the response will be given.</param>
        public void SendImmediateRequest(ResponseDelegate callback, object state)
        {
            try
            {
                if (callback == null)
                {
                    throw new System.ArgumentNullException("callback", "Lrrp Error: Function callback null.");
                }
                _responseCallback = callback;
                // Reports for this request arrive through OnImmediateReport and go to
                // _responseCallback.
                LrrpInstance.LocationController.SendImmediateRequest(RequestFlags.All, state);

            }
            catch (System.Exception e)
            {
                try
                {
                    Disconnect();
                }
                catch (System.Exception) 
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Sends Immediate Request LRRP once.
        /// </summary>
        /// <param name="callback">Function to execute when response come back.</param>
        /// <param name="state">State in which the response will be given.</param>
        /// <param name="ip">Remote Ip.</param>
        public void SendImmediateRequest(ResponseDelegate callback, object state, string ip)
        {
            try
            {
                if (callback == null)
                {
                    throw new System.ArgumentNullException("callback", "Lrrp Error: Function callback null.");
                }
                // An invalid address sends nothing, raises no error and keeps the previous
                // callback.
                if (Util.IsValidIP(ip))
                {
                    _responseCallback = callback;
                    LrrpInstance.LocationController.SendImmediateRequest(RequestFlags.All, ip, state);
                }
            }
            catch (System.Exception e)
            {
                try
                {
                    Disconnect();
                }
                catch (System.Exception)
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Sends Immediate Request LRRP N Times.
        /// </summary>
        /// <param name="interval">Interval</param>
        /// <param name="callback">Function to execute when response come back.</param>
        /// <param name="state">State in which the response will be given.</param>
        public void SendTriggeredRequest(int interval, ResponseDelegate callback, object state)
        {
            try
            {
                if (callback == null) { throw new System.ArgumentNullException("callback", "Lrrp Error: Function callback null."); }
                _responseCallback = callback;
                LrrpInstance.LocationController.SendTriggeredRequest(interval, RequestFlags.All, state);
            }
            catch (System.Exception e)
            {
                try
                {
                    Disconnect();
                }
                catch (System.Exception) 
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Sends Immediate Request LRRP N Times.
        /// </summary>
        /// <param name="interval">Interval</param>
        /// <param name="callback">Function to execute when response come back.</param>
        /// <param name="answerCallback">Function to execute when response of stop request is done.</param>
        /// <param name="state">State in which the response will be given.</param>
        /// <param name="ip">Ip Address of Radio</param>
        public void SendTriggeredRequest(int interval, ResponseDelegate callback, ResponseDelegate answerCallback, object state, string ip)
        {
            try
            {
                if (callback == null) { throw new System.ArgumentNullException("callback", "Lrrp Error: Function callback null."); }
                if (Util.IsValidIP(ip))
                {
                    _responseCallback = callback;
                    // answerCallback may be null; trigger reports then reach only callback.
                    _answerCallback = answerCallback;
                    LrrpInstance.LocationController.SendTriggeredRequest(interval, RequestFlags.All, ip, state);
                }
            }
            catch (System.Exception e)
            {
                try
                {
                    Disconnect();
                }
                catch (System.Exception) 
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Sends Trigger Stop Request LRRP for backgroundTask.
        /// </summary>
        /// <param name="callback">Function to execute when response come back.</param>
        /// <param name="ip">Remote Ip.</param>
        public void SendTriggeredStop(ResponseDelegate callback, string ip)
        {
            try
            {
                if (callback == null) { throw new System.ArgumentNullException("callback", "Lrrp Error: Function callback null."); }
                if (Util.IsValidIP(ip))
                {
                    // Replaces any answer callback set by SendTriggeredRequest.
                    _answerCallback = callback;
                    LrrpInstance.LocationController.SendTriggeredStop(ip);
                }
            }
            catch (System.Exception e)
            {
                try
                {
                    Disconnect();
                }
                catch (System.Exception) 
                {
                }
                throw e;
            }
        }
        #endregion //Metodos Miembros

        #region Eventos
        /// <summary>
        /// Receives status response from lrrp location controller.
        /// </summary>
        /// <param name="lrrpReport">LrrpReport</param>
        /// <param name="state">State.</param>
        private static void OnStatusResponse(LrrpReport lrrpReport, object state) 
        {
            // Exceptions from the callback are swallowed so they never propagate back into the
            // library's event raising.
            try
            {
                // Reports arriving after Disconnect find no callback and are dropped.
                if (_responseCallback != null) _responseCallback.Invoke(lrrpReport, state);
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Receives response from lrrp location controller when sending trigger on each thread.
        /// </summary>
        /// <param name="lrrpReport">LrrpReport</param>
        /// <param name="state">State.</param>
        private static void OnAnswerResponse(LrrpReport lrrpReport, object state) 
        {
            // Fed by OnTriggerReport; forwards to whichever callback the last triggered request or
            // stop call stored.
            try
            {
                if (_answerCallback != null) _answerCallback.Invoke(lrrpReport, state);
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Receives response error from lrrp location controller.
        /// </summary>
        /// <param name="error">Error code.</param>
        private static void OnError(int error) 
        {
            try
            {
                // Errors arriving before Connect or after Disconnect are dropped.
                if (_errorCallBack != null) _errorCallBack.Invoke(error);
            }
            catch (System.Exception) { }
        }
        #endregion //Eventos
    }
}
