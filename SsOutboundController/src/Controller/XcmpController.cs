/*
 * Runs one survey measurement at a time against a radio. It connects over XCMP and, once
 * connected, opens the LRRP link through SsLrrpController. Each request averages three RSSI
 * readings, asks LRRP for the radio's position, and stores the combined sample both in memory and
 * in the database. A single shared Timer guards each phase, 5000 ms for RSSI and 3000 ms for the
 * location, and the handlers swap its Elapsed subscription as control moves between phases.
 * _waitForResponse is set when a request starts and cleared by the first outcome, so a result is
 * reported only once. Collected samples can be written to a KML, GPX or CSV file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Garlevik.Lrrp.Model;
using Garlevik.Xcmp;
using Timer = System.Timers.Timer;
using System.IO;

using SsOutboundController.Model;


namespace SsOutboundController.Controller
{
    /// <summary>
    /// Xcmp Manager.
    /// </summary>
    public class XcmpController
    {
        /// <summary>
        /// Class responsible for sending request RSSI in a thread.
        /// </summary>
        private class ObjectRequest
        {
            private object _state;
            private Garlevik.Xnl.MessageSendStatusDelegate _sendStatus;
            private IXcmp _XCMPConnection;
            /// <summary>
            /// Readings gathered for this one request; three are needed before an average is
            /// raised.
            /// </summary>
            private readonly List<double> _rssiValues = new List<double>(3);
            /// <summary>
            /// When true, the transmitter key-up steps are skipped and RSSI is requested straight
            /// away.
            /// </summary>
            private bool _noKeyUp;

            public event XcmpRssiDelegate OnRssiResult;

            public ObjectRequest(object state, Garlevik.Xnl.MessageSendStatusDelegate sendStatus, IXcmp XCMPConnection, bool noKeyUp)
            {
                _state = state;
                _sendStatus = sendStatus;
                _XCMPConnection = XCMPConnection;
                _XCMPConnection.OnRssiResult -= HandlerOnRSSIResponse;
                _noKeyUp = noKeyUp;
            }

            /// <summary>
            /// Sends Trigger XCMP.
            /// </summary>
            public void RequestRSSIStatus()
            {
                try
                {
                    if (!_noKeyUp)
                    {
                        // Before measuring, the radio gets a TxPortD control request and then a
                        // TxPTT request, each followed by a 2000 ms pause. With key-up, 4000 ms of
                        // the controller's 5000 ms timeout therefore pass before the first RSSI
                        // request goes out.
                        _XCMPConnection.RFOperation.SendXcmpTxCtrlRequest
                            (Garlevik.Xcmp.Messages.TXControlFunction.TxPortD, 0, _sendStatus);
                        Thread.Sleep(2000);
                        _XCMPConnection.RFOperation.SendXcmpTxCtrlRequest
                            (Garlevik.Xcmp.Messages.TXControlFunction.TxPTT, 0, _sendStatus);
                        Thread.Sleep(2000);
                    }

                    // The handler is attached only after the key-up pauses, so replies arriving
                    // during them are not counted.
                    _XCMPConnection.OnRssiResult += HandlerOnRSSIResponse;
                    _XCMPConnection.DeviceDiscovery.SendXcmpRssiRequest(_state, _sendStatus);
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Each reply adds one reading, and until there are three, this handler sends the next
            /// request itself, so the requests go out one after another. On the third, the handler
            /// detaches, the mean is raised once and the event is cleared. Example: -80, -90 and
            /// -100 average to -90.
            /// </summary>
            private void HandlerOnRSSIResponse(double rssiValue, object state)
            {
                try
                {
                    _rssiValues.Add(rssiValue);
                    if (_rssiValues.Count >= 3)
                    {
                        _XCMPConnection.OnRssiResult -= HandlerOnRSSIResponse;
                        double avg = 0;
                        foreach (double rssivalue in _rssiValues)
                        {
                            avg += rssivalue;
                        }
                        avg /= _rssiValues.Count;
                        // The state returned with the reply is cast to SampleType. Any other type
                        // throws into the catch, which detaches the handler and raises nothing.
                        SampleMark sample = new SampleMark((SampleType)state, avg);
                        if (OnRssiResult != null) { OnRssiResult.Invoke(sample, state); }
                        OnRssiResult = null;
                    }
                    else
                    {
                        _XCMPConnection.DeviceDiscovery.SendXcmpRssiRequest(_state, _sendStatus);
                    }
                }
                catch (Exception)
                {
                    // A failure ends the request silently; the controller's XCMP timeout is still
                    // running and reports it.
                    _XCMPConnection.OnRssiResult -= HandlerOnRSSIResponse;
                    OnRssiResult = null;
                }
            }

            /// <summary>
            /// Stops the request: later replies are no longer counted and no result is raised.
            /// </summary>
            public void Cancel()
            {
                _XCMPConnection.OnRssiResult -= HandlerOnRSSIResponse;
                OnRssiResult = null;
            }
        }

        #region Delegates
        /// <summary>
        /// Delegate class to use when receiving result from radio.
        /// </summary>
        public delegate void XcmpConnectionDelegate();

        /// <summary>
        /// Delegate class to use when receiving Xcmp errors from HandlerXcmpError.
        /// </summary>
        /// <param name="result">Error code.</param>
        public delegate void XcmpErrorDelegate(int result);

        /// <summary>
        /// Delegate class to use when receiving Sample results from HandlerOnRSSI.
        /// </summary>
        /// <param name="sample">Sample object.</param>
        /// <param name="state">Sample state.</param>
        public delegate void XcmpRssiDelegate(SampleMark sample, object state);
        #endregion //Delegates

        #region Campos
        /// <summary>
        /// Created on first access to Instance and kept for the rest of the process.
        /// </summary>
        private static XcmpController _instance;

        /// <summary>
        /// One XCMP connection, created in the constructor and shared by every ObjectRequest.
        /// </summary>
        private IXcmp _xcmpConnection;
        /// <summary>
        /// One timer serves both phases; whichever handler is attached to Elapsed tells which phase
        /// is being timed.
        /// </summary>
        private Timer _timeout;
        private Thread _requestRssiThread;
        /// <summary>
        /// Kept so DestroyThreadRssi can cancel the latest request.
        /// </summary>
        private ObjectRequest _objectRequest;
        /// <summary>
        /// Sample of the request in progress: built from the averaged RSSI, then completed with the
        /// location, or saved without it indoors when the LRRP timeout fires.
        /// </summary>
        private SampleMark _sample;

        /// <summary>
        /// Samples in the order they were taken; OnLrrpResponse compares against the last one to
        /// drop repeats.
        /// </summary>
        private IList<SampleMark> _collectedPoints;
        private Constants.OUTPUT_FORMAT _outputFormat;

        /// <summary>
        /// Flag created when user initiates the request to determine if we are able to receive the response or not.
        /// </summary>
        private bool _waitForResponse;
        #endregion //Campos

        #region Eventos
        public event XcmpConnectionDelegate OnRadioConnect;
        public event XcmpErrorDelegate OnError;
        public event XcmpRssiDelegate OnRssiResult;
        #endregion //Eventos

        #region Propiedades
        public static XcmpController Instance
        {
            get { return _instance ?? (_instance = new XcmpController()); }
        }
        #endregion

        private string _path = string.Empty;
        private string _filename = string.Empty;

        #region Constructor
        /// <summary>
        /// Connect and error handlers are attached once here, since this constructor runs only on
        /// first access to Instance.
        /// </summary>
        private XcmpController()
        {
            _xcmpConnection = new Xcmp();
            _xcmpConnection.OnConnect += HandlerXCMPOnConnect;
            _xcmpConnection.OnError += HandlerOnXCMPError;
            _timeout = new Timer();
            _collectedPoints = new List<SampleMark>();
        }
        #endregion //Constructor

        #region Propiedades

        public IList<SampleMark> CollectedMarks
        {
            get { return _collectedPoints; }
        }
        #endregion

        /// <summary>
        /// Queries the DB for saved data.  This is for sites saved from a previous survey situation.
        /// </summary>
        /// <returns>A list of SampleMarks</returns>
        public List<SampleMark> RestoreSamples()
        {
            List<SampleMark> collection = null;
            try
            {
                // Restored marks are appended to the marks already held in memory.
                collection = DBAdapter.Instance.RestoreSurvey();
                
                foreach (SampleMark mark in collection)
                {
                    _collectedPoints.Add(mark);
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return collection;
        }

        /// <summary>
        /// Removes every subscriber of the three public events; the handlers on the XCMP connection
        /// stay attached.
        /// </summary>
        public void ClearEvents()
        {
            OnRadioConnect = null;
            OnError = null;
            OnRssiResult = null;
        }

        /// <summary>
        /// Stablishes Xcmp connection with radio.
        /// </summary>
        public void Connect(bool recovered)
        {
            // With recovered true, marks restored from the database are kept; otherwise the
            // collection starts empty.
            if ( ! recovered ) _collectedPoints.Clear();
            _waitForResponse = false;
            //Calls with other thread because this blocks on trying connection.
            Thread thConnect = new Thread(delegate()
            {
                try
                {
                    // The connection's outcome arrives through its OnConnect and OnError events,
                    // not on this thread; an exception thrown here is reported as a network error.
                    if (!_xcmpConnection.IsConnected)
                    {
                        _xcmpConnection.Connect(Options.Instance.RadioIp,
                            "<XNL_AUTH_KEY>", Options.DEFAULT_VALUE_DELTA);
                    }
                }
                catch (Exception)
                {
                    HandlerOnXCMPError(Garlevik.Xcmp.XcmpError.NETWORK);
                }
            });
            thConnect.Start();
        }

        private void OnLrrpError(int error)
        {
            // Indoors the radio may have no location fix, so that error is ignored and the LRRP
            // timer keeps running. When it fires, LRRPtimeout_Elapsed saves the sample without
            // coordinates.
            if (Options.Instance.IndoorSurvey && (int)Garlevik.Lrrp.Constants.ErrorType.NoUnitLocation == error)
            { return; }

            _timeout.Elapsed -= XCMPtimeout_Elapsed;
            _timeout.Elapsed -= LRRPtimeout_Elapsed;
            _timeout.Stop();
            _timeout.Close();
            // The error is passed on only while a request is pending, and only once, because the
            // flag is cleared first.
            if (OnError != null && _waitForResponse)
            {
                _waitForResponse = false;
                OnError.Invoke(error);
            }
        }

        /// <summary>
        /// Disconnects from radio.
        /// </summary>
        public void Disconnect()
        {
            // The two blocks are separate so that a failure in the XCMP teardown still lets the
            // LRRP link close; errors from both are discarded.
            try
            {
                try
                {
                    // Cleared first so replies arriving during teardown are no longer treated as
                    // results.
                    _waitForResponse = false;
                    if (_xcmpConnection != null)
                    {
                        _xcmpConnection.Disconnect();
                    }

                    _timeout.Stop();
                    _timeout.Close();
                    _timeout.Elapsed -= LRRPtimeout_Elapsed;
                    _timeout.Elapsed -= XCMPtimeout_Elapsed;
                    DestroyThreadRssi();
                }
                catch (Exception)
                { }
                
                try
                {
                    SsLrrpController.Instance.Disconnect();
                }
                catch (Exception)
                { }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gets RSSI status from radio in order to save it and send a LRRP request.
        /// </summary>
        /// <param name="state">Object state.</param>
        public void RequestRSSIStatus(object state, bool noKeyUp)
        {
            try
            {
                // Each call makes a new ObjectRequest. Its averaged result goes to HandlerOnRSSI,
                // and the send status of each message goes to HandlerSendStatusResponse.
                ObjectRequest objectRequest = new ObjectRequest(state, HandlerSendStatusResponse, _xcmpConnection, noKeyUp);
                objectRequest.OnRssiResult += HandlerOnRSSI;
                _objectRequest = objectRequest;
                _requestRssiThread = new Thread(new ThreadStart(objectRequest.RequestRSSIStatus));
                // Set before the thread starts so the result of this request is accepted.
                _waitForResponse = true;
                // The 5000 ms XCMP timeout starts together with the thread, so it also covers the
                // key-up pauses.
                _timeout.Interval = 5000;
                _timeout.Elapsed += XCMPtimeout_Elapsed;
                _timeout.Start();
                _requestRssiThread.Start();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets path attributes for saving data in XML file.
        /// </summary>
        /// <param name="outputFormat">Output format.</param>
        /// <param name="path">Path for file.</param>
        /// <param name="filename">Filename if path only specifies directory.</param>
        public void SetPathAttribute(Constants.OUTPUT_FORMAT outputFormat, string path, String filename)
        {
            // Example: path "out" with an empty filename is stored as "out/". SaveOutput passes it
            // on as "out/", since Path.Combine with an empty second part returns the first.
            if ( String.IsNullOrEmpty(filename) && ! path.EndsWith("/") )
                path += "/";

            _path = path;
            _filename = filename;
            _outputFormat = outputFormat;
        }

        /// <summary>
        /// Saves gathered RSSI mark to specified file in specified format.
        /// </summary>
        /// <returns>File Path.</returns>
        public String SaveOutput()
        {
            string result = null;
            try
            {
                // With no marks nothing is written and null is returned.
                if (_collectedPoints != null && _collectedPoints.Count > 0)
                {
                    //Revisa si se puede crear kml (debe tener data con coordenadas).
                    //Cuando solo existen offset sites no crea el kml.
                    if (_collectedPoints.Count == _collectedPoints.Count(n => 0 == n.Latitude || 0 == n.Longitude) && Constants.OUTPUT_FORMAT.CSV != _outputFormat)
                    {
                        // Reached when every mark lacks a latitude or a longitude, for example
                        // when only offset sites exist. KML and GPX then return null while CSV
                        // still writes. Example: three marks, all with Latitude 0, give a count of
                        // 3 out of 3.
                        return null;
                    }


                    // The generator's return value is passed back as the path of the written file.
                    switch (_outputFormat)
                    {
                        case Constants.OUTPUT_FORMAT.KML:
                            result = KMLController.Instance.GenerateKML(Path.Combine(_path, _filename), _collectedPoints);
                            break;
                        case Constants.OUTPUT_FORMAT.GPX:
                            result = GPXController.Instance.GenerateGPX(Path.Combine(_path, _filename), _collectedPoints);
                            break;
                        case Constants.OUTPUT_FORMAT.CSV:
                            result = CSVController.Instance.GenerateCSV(Path.Combine(_path, _filename), _collectedPoints);
                            break;
                        default:
                            throw new Exception("Format not specified.");
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Deletes the stored survey data through DBAdapter; the in-memory marks are left as they
        /// are.
        /// </summary>
        public void CleanDB()
        {
            DBAdapter.Instance.CleanDB();
        }

        /// <summary>
        /// Aborts the RSSI thread if it is still running, then cancels its request so that later
        /// replies neither count nor raise a result. Exceptions here are discarded.
        /// </summary>
        private void DestroyThreadRssi()
        {
            try
            {
                if (_requestRssiThread != null && _requestRssiThread.IsAlive)
                {
                    _requestRssiThread.Abort();
                }
                _requestRssiThread = null;
                // The request is cancelled too, or its handler stays on the shared connection.
                if (_objectRequest != null) { _objectRequest.Cancel(); }
            }
            catch ( Exception ) {}
        }

        #region Eventos

        /// <summary>
        /// Evento generado por el XCMP.
        /// </summary>
        /// <param name="sender">Objeto.</param>
        /// <param name="e">Argumentos del Timer.</param>
        private void XCMPtimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Fires when three RSSI readings have not arrived within 5000 ms. The request is torn
            // down and the time-exceeded error reported.
            _timeout.Elapsed -= XCMPtimeout_Elapsed;
            _timeout.Stop();
            _timeout.Close();
            DestroyThreadRssi();
            if (OnError != null)
            {
                OnError.Invoke(Constants.XNL_XCMP_RESPONSE_TIME_EXCEEDED);
            }
        }

        /// <summary>
        /// Evento generado por el LRRP.
        /// </summary>
        /// <param name="sender">Objeto.</param>
        /// <param name="e">Argumentos del Timer.</param>
        private void LRRPtimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Fires when no location arrives within 3000 ms of the RSSI result. Indoors the sample
            // is kept anyway, stamped with the computer clock and without coordinates; outdoors
            // the time-exceeded error is reported.
            _timeout.Elapsed -= LRRPtimeout_Elapsed;
            _timeout.Stop();
            _timeout.Close();
            DestroyThreadRssi();
            // Acts only while the request is pending, so a location reply or LRRP error that came
            // first prevents a second outcome.
            if (_waitForResponse)
            {
                _waitForResponse = false;
                if (Options.Instance.IndoorSurvey)
                {
                    _sample.Timestamp = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                    _collectedPoints.Add(_sample);
                    DBAdapter.Instance.SaveSampleMark(_sample);

                    if (OnRssiResult != null)
                    {
                        OnRssiResult.Invoke(_sample, _sample.Sampletype);
                    }
                }
                else
                {
                    if (OnError != null)
                    {
                        OnError.Invoke(Constants.XNL_XCMP_RESPONSE_TIME_EXCEEDED);
                    }
                }
            }
        }

        /// <summary>
        /// Handler que detecta el resultado de una peticion.
        /// </summary>
        private void HandlerSendStatusResponse(Garlevik.Xnl.Messages.XnlMessage message, Garlevik.Xnl.SendStatus status)
        {
            // A NoAck on any XCMP send is reported as a timeout at once, regardless of the timer
            // and of _waitForResponse.
            if (status == Garlevik.Xnl.SendStatus.NoAck && OnError != null)
            {
                OnError.Invoke(Constants.XNL_XCMP_RESPONSE_TIME_EXCEEDED);
            }
        }

        /// <summary>
        /// Handler de respuesta generada por LRRP XCMP.
        /// </summary>
        /// <param name="sample">Muestra con el valor promedio.</param>
        /// <param name="state">Estado en el que se pidio la peticion.</param>
        private void HandlerOnRSSI(SampleMark sample, object state)
        {
            try
            {
                // Ends the RSSI phase: the XCMP handler is detached before the LRRP one is
                // attached, so the shared timer never fires both.
                _timeout.Elapsed -= XCMPtimeout_Elapsed;
                _timeout.Stop();
                _timeout.Close();
                // The state is the SampleType given to RequestRSSIStatus and is copied onto the
                // sample; any other state fails the request with a no-reply error.
                if (state is SampleType)
                {
                    _sample = sample;
                    _sample.Sampletype = (SampleType)state;
                }
                else
                {
                    throw new Exception("Invalid State");
                }
                //LRRP.
                _timeout.Start();
                _timeout.Elapsed += LRRPtimeout_Elapsed;
                // The location phase allows 3000 ms.
                _timeout.Interval = 3000;
                // _sample travels as the LRRP state, and OnLrrpResponse passes that state on to
                // OnRssiResult subscribers.
                SsLrrpController.Instance.SendImmediateRequest(OnLrrpResponse, _sample);
            }
            catch (Exception)
            {
                if (OnError != null)
                {
                    OnError.Invoke(Constants.XNL_XCMP_NO_REPLY_ERROR);
                }
            }
        }

        /// <summary>
        /// Handler de respuesta generada por LRRP.
        /// </summary>
        /// <param name="report">Reporte.</param>
        /// <param name="state">Estado.</param>
        private void OnLrrpResponse(LrrpReport report, object state)
        {
            try
            {
                _timeout.Elapsed -= LRRPtimeout_Elapsed;
                _timeout.Stop();
                _timeout.Close();

                // The reply is used only while connected and while the request is pending.
                // Clearing the flag here makes any second report for the same request be ignored.
                if (_xcmpConnection.IsConnected && _waitForResponse)
                {
                    _waitForResponse = false;
                    // Any report that is not an immediate report throws here and is handled as an
                    // unknown LRRP error.
                    LrrpImmediateReport sample = (LrrpImmediateReport)report;
                    double altitude = sample.Altitude;
                    // LRRP altitude arrives in meters and is converted when the English system is
                    // selected.
                    if (Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH)
                    {
                        altitude = Util.MeterToFeet(sample.Altitude);
                    }

                    _sample.Altitude = altitude;
                    // The timestamp comes from the computer clock or from the report's fix time,
                    // both to the second. The repeat check below compares this text with the last
                    // collected mark: an equal timestamp drops the sample, and because the flag is
                    // already cleared, nothing is raised.
                    _sample.Timestamp = Options.Instance.TimestampFrom == TIMESTAMP_FROM.COMPUTER ? 
                        DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") : 
                        sample.InfoTime.ToString("MM/dd/yyyy HH:mm:ss");

                    //Eliminate repeated signals
                    if (_collectedPoints.Count > 0 && _collectedPoints[_collectedPoints.Count-1].Timestamp.Equals(_sample.Timestamp) ) { return; }
                    
                    _sample.Latitude = sample.Latitude;
                    _sample.Longitude = sample.Longitude;
                    _sample.LevelOfConfidence = sample.LevelOfConfidence;
                    // The mark is kept in memory and saved to the database at once, so
                    // RestoreSamples can recover the survey later.
                    _collectedPoints.Add(_sample);
                    DBAdapter.Instance.SaveSampleMark(_sample);
                    
                    if (OnRssiResult != null)
                    {
                        OnRssiResult.Invoke(_sample, state);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while handling the reply goes through the LRRP error path, which
                // stops the timer and reports at most once.
                OnLrrpError(Constants.LRRP_UNKNOWN_ERROR);
            }
        }

        /// <summary>
        /// Handler de errores del XCMP.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandlerOnXCMPError(XcmpError error)
        {
            // Both timer handlers are detached, since an XCMP error can arrive during either
            // phase.
            _timeout.Elapsed -= XCMPtimeout_Elapsed;
            _timeout.Elapsed -= LRRPtimeout_Elapsed;
            _timeout.Stop();
            _timeout.Close();
            if (OnError != null)
            {
                OnError.Invoke((int)error);
            }
        }

        /// <summary>
        /// Handler de conexion.
        /// </summary>
        private void HandlerXCMPOnConnect()
        {
            try
            {

                try
                {
                    // The LRRP link is opened only after XCMP connects, to the same radio address,
                    // with OnLrrpError receiving its errors. If opening it fails, OnRadioConnect
                    // is not raised.
                    SsLrrpController.Instance.Connect(Options.Instance.RadioIp, Options.Instance.BindPort, OnLrrpError);
                }
                catch (Exception)
                {
                    HandlerOnXCMPError(XcmpError.NETWORK);
                    return;
                }

                if (OnRadioConnect != null)
                {
                    OnRadioConnect.Invoke();
                }
            }
            catch (Exception)
            {
                // An exception thrown by an OnRadioConnect subscriber is reported as a connection
                // timeout.
                HandlerOnXCMPError(XcmpError.CONNECTION_TIMEOUT);
            }
        }

        #endregion //Eventos

        /// <summary>
        /// Clears array of collected marks.
        /// </summary>
        public void ClearMarks()
        {
            try
            {
                // Empties only the in-memory list; samples saved in the database stay until
                // CleanDB.
                CollectedMarks.Clear();
            }
            catch (Exception) { }
        }
    }
}
