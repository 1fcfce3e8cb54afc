/*
 * Runs a timed RSSI survey of a list of radios over LRRP, with MNIS connection and registration,
 * and saves the reports it gathers. Connect links LRRP, then MNIS, and restarts the timers.
 * SendTriggeredRequestToList then sends each radio a triggered request and starts a one-second
 * countdown of WorkDuring; when it ends, each radio is sent a stop and OnTimeFinished is raised. A
 * second one-second timer feeds Tick to each radio's state machine and times out immediate
 * requests after 45 ticks. InsertSampleMark adds reports as SampleMarks, and SaveOutput writes
 * them as KML, GPX or CSV to the path set by SetPathAttribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SsInboundController.Model;
using SsInboundController.Controller;
using Garlevik.Lrrp;
using Garlevik.Lrrp.Model;
using System.Threading;

namespace SsInboundController.ControllerSSIB
{
    public class SsibController
    {
        #region CONSTANTS
        /// <summary>
        /// Document id that AnswerRequest maps to a RequestAnswer event for the reporting radio.
        /// </summary>
        public const int TRIGGERED_ANSWER_MESSAGE_NO_DATA_TABLE = 11;
        /// <summary>
        /// Document id that AnswerRequest maps to a StopAnswer event for the reporting radio.
        /// </summary>
        public const int TRIGGERED_STOP_ANSWER_MESSAGE_NO_DATA_TABLE = 17;
        /// <summary>
        /// Counted in ticks of the one-second timeout timer, so an immediate request times out
        /// after 45 seconds.
        /// </summary>
        public const int IMMEDIATE_TIMEOUT = 45;
        #endregion CONSTANTS
        #region PRIVATE_VARIABLES
        /// <summary>
        /// Backing field for Instance; Release sets it to null so the next access builds a fresh
        /// controller.
        /// </summary>
        public static SsibController _instance = null;
        /// <summary>
        /// Samples from triggered and immediate reports, written out by SaveOutput and emptied by
        /// ClearStoredMarks.
        /// </summary>
        private IList<SampleMark> _collectedPoints = null;
        private string _path = string.Empty;
        private string _filename = string.Empty;
        private Constants.OUTPUT_FORMAT _outputFormat;
        /// <summary>
        /// Replaced as a whole by SetRadioList rather than edited in place.
        /// </summary>
        private List<RadioController> _radioList;
        private Thread _triggeredThread;
        /// <summary>
        /// Survey countdown timer: it has no schedule when created, gets one-second ticks from
        /// SendTriggeredRequestToList or restartTimers, and is stopped at zero, on stop or on MNIS
        /// failure. It is static, so each new instance replaces it.
        /// </summary>
        private static System.Threading.Timer _workingTimer = null;
        private static TimerCallback _subtractSecond = null;
        /// <summary>
        /// Runs from construction at one tick per second, driving TickEvent.
        /// </summary>
        private static System.Threading.Timer _timeoutTimer = null;
        private static TimerCallback _timeoutCheck = null;
        /// <summary>
        /// Seconds left in the survey, decremented by OnTimedEvent on the timer thread and reset
        /// from other threads.
        /// </summary>
        public volatile Int32 _workDuring;
        /// <summary>
        /// Seconds counted by TickEvent since the last reset, compared with IMMEDIATE_TIMEOUT.
        /// </summary>
        private int _tickImmediateTimeout;
        private bool _immediateRequest;
        /// <summary>
        /// Callback from the last SendTriggeredRequestToList, reused when a radio asks to resend
        /// its triggered request.
        /// </summary>
        private ResponseDelegate _formCallBack;
        #endregion // PRIVATE_VARIABLES
        public delegate void TimeFinishedDelegate(int requester);
        public delegate void FinishToSendDelegate();
        public event TimeFinishedDelegate OnTimeFinished;
        public event TimeFinishedDelegate TimeoutHappened;
        public event FinishToSendDelegate FinishToSendHappened;

        #region C_TOR
        public SsibController()
        {
            // COLLETED POINTS
            _collectedPoints = new List<SampleMark>();
            _radioList = new List<RadioController>();

            _subtractSecond = new TimerCallback(OnTimedEvent);
            // Create one-second timer.
            _workingTimer = new System.Threading.Timer(_subtractSecond);

            _timeoutCheck = new TimerCallback(TickEvent);
            _timeoutTimer = new System.Threading.Timer(_timeoutCheck);
            // Only the timeout timer starts here; the working timer stays idle until Change is
            // called, so no countdown runs before a survey or restartTimers.
            _timeoutTimer.Change(1000, 1000);

            // Reading SsibMnisController.Instance creates that controller if needed; its failures
            // stop this controller's timers.
            SsibMnisController.Instance.OnMNISServerFailed += MNISServerErrorHandler;
        }
        #endregion // C_TOR

        #region INSTANCE
        public static SsibController Instance
        {
            get
            {
                // Created lazily on first access and kept until Release.
                if(_instance == null)
                {
                    _instance = new SsibController();
                }
                return _instance;
            }
        }

        public List<RadioController> RadioList
        {
            get { return _radioList; }
            set { _radioList = value; }
        }
        #endregion // INSTANCE

        #region METHODS
        /// <summary>
        /// Stops this controller's timers and MNIS failure subscription. The next Instance access
        /// builds a new controller, which creates new timers and subscribes to MNIS failures again.
        /// </summary>
        public void Release()
        {
            SsibMnisController.Instance.OnMNISServerFailed -= MNISServerErrorHandler;
            _workingTimer.Change(-1, -1);
            _timeoutTimer.Change(-1, -1);
            _instance = null;
        }

        public void ClearStoredIds()
        {
            try
            {
                SsLrrpController.Instance.ClearStoredIds();
            }
            catch (Exception)
            {

            }
        }

        public void ClearStoredMarks()
        {
            try
            {
                _collectedPoints.Clear();
            }
            catch (Exception)
            {

            }
        }

        public bool ImmediateRequest 
        {
            get { return _immediateRequest; }

            set { _immediateRequest = value; }
        }

        public Int32 TickImmediateTimeout 
        {
            get { return _tickImmediateTimeout; }
            set {_tickImmediateTimeout = value;}
        }

        public Int32 WorkDuring
        {
            get { return _workDuring; }
            set {_workDuring = value;}
        }

        public void ThreadSendTriggeredRequestToList(ResponseDelegate callback)
        {
            // Runs on a background thread so the 2 second pauses between radios don't block the
            // caller, and the thread does not keep the process alive. Each call overwrites
            // _triggeredThread.
            _triggeredThread = new Thread(() => SendTriggeredRequestToList(callback));
            _triggeredThread.IsBackground = true;
            _triggeredThread.Start();
        }


        public void ThreadSendTriggeredStopToList(int requester)
        {
            // The requester value is passed through to OnTimeFinished.
            _triggeredThread = new Thread(() => SendTriggeredStopToList(requester));
            _triggeredThread.IsBackground = true;
            _triggeredThread.Start();
        }

        private void SendTriggeredRequestToList(ResponseDelegate callback)
        {
            string id = "";
            // Set before the requests go out, but the countdown starts only after the sending
            // loop, so the pauses don't eat into it. Example: 0h 10m 0s gives 600 seconds.
            WorkDuring = DuringTimeToSecond();

            // Syncs the radio list with the option's ids before sending, keeping the state of
            // radios already known.
            SetRadioList(Options.Instance.IndividualListRadios);
            _formCallBack = callback;

            // SEND REQUEST TELL ME WHERE YOUR ARE TO EACH RADIO
            foreach (RadioController rad in RadioList)
            {
                try
                {
                    id = rad.ID.ToString();
                    // The every interval is read per radio, in seconds; 0h 5m 30s gives 330.
                    SendTriggeredRequest(id, EveryTimeToSecond(), callback);
                    FSMRadio((uint)rad.ID, RadioController.EventsFSM.TriggeredRequest);
                    // Paces the requests two seconds apart, so three radios take about six seconds
                    // before the countdown starts.
                    Thread.Sleep(2000);
                }
                catch (Exception)
                {
                    // A failure for one radio ends the loop, so later radios get no request. It
                    // is not thrown on: nothing on this thread catches it, and the process would
                    // end. The countdown still starts, so the survey stops the radios sent to.
                    break;
                }
            }
            // Raised before the countdown starts, whether every radio was sent to or the loop
            // ended early.
            if (FinishToSendHappened != null)
            {
                FinishToSendHappened();
            }
            _workingTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Sends a stop to each radio in the current list and moves its state machine to Stop.
        /// After all are sent, or on the first failure, it raises OnTimeFinished with the
        /// requester. OnTimedEvent calls it with 1 when the countdown ends.
        /// </summary>
        public void SendTriggeredStopToList(int requester)
        {
            string id = "";
            // Stopped first so no further ticks arrive during the 2 second pauses below. The count
            // left by an early stop is dropped, or the next Connect restarts the countdown.
            _workingTimer.Change(-1, -1);
            WorkDuring = 0;
            foreach (RadioController rad in RadioList)
            {
                try
                {
                    id = rad.ID.ToString();
                    SendTriggeredStop(id);
                    FSMRadio((uint)rad.ID, RadioController.EventsFSM.Stop);
                    Thread.Sleep(2000);
                }
                catch (Exception)
                {
                    // As for the requests, a failure ends the loop instead of being thrown on, since
                    // nothing catches it on the worker or timer thread that runs this loop.
                    break;
                }
            }
            if (OnTimeFinished != null)
            {
                OnTimeFinished(requester); 
            }
        }

        /// <summary>
        /// The radio id must be decimal text, since Convert.ToInt32 throws on anything else; the IP
        /// address is built from the CaiId option and that id.
        /// </summary>
        public void SendImmediateRequest(string id, ResponseDelegate callback)
        {
            // SEND FORWARD
            string ip = Pritatro.Util.GetIPAddress((byte)Options.Instance.CaiId, Convert.ToInt32(id)).ToString();
            SsLrrpController.Instance.SendImmediateRequest(callback, null, ip);
        }

        /// <summary>
        /// Handler for a radio's TriggeredRequest event: resends with the current interval and the
        /// callback stored by the last SendTriggeredRequestToList, which is null if none ran yet.
        /// </summary>
        public void SendTriggeredRequestCallBack(string id)
        {
            SendTriggeredRequest(id, EveryTimeToSecond(), _formCallBack);
        }

        public void SendTriggeredRequest(string id, int interval, ResponseDelegate callback)
        {
            // SEND FORWARD
            string ip = Pritatro.Util.GetIPAddress((byte)Options.Instance.CaiId, Convert.ToInt32(id)).ToString();
            // Reports go to callback, while acknowledgements go to AnswerRequest, which moves the
            // radio's state machine.
            SsLrrpController.Instance.SendTriggeredRequest(interval, callback, AnswerRequest, null, ip);
        }

        public void SendTriggeredStop(string id)
        {
            // SEND FORWARD
            string ip = Pritatro.Util.GetIPAddress((byte)Options.Instance.CaiId, Convert.ToInt32(id)).ToString();
            // AnswerRequest receives the stop's acknowledgement and passes it to the radio's state
            // machine.
            SsLrrpController.Instance.SendTriggeredStop(AnswerRequest, ip);
        }

        public void ConnectLrrp(string ip, UInt16 port)
        {
            try{
                // Connection errors passed back go to HandleLrrpError, which writes them to the
                // console.
                SsLrrpController.Instance.Connect(ip, port, HandleLrrpError);
            }catch(Exception){
                throw;
            }
        }

        /// <summary>
        /// Order matters: GeneralConnection registers the LRRP controller's LocalPort with MNIS,
        /// read after ConnectLrrp has run, and restartTimers comes last so ticking resumes only
        /// after both links succeed. Any failure is thrown to the caller before the timers are
        /// touched.
        /// </summary>
        public void Connect(string ip)
        {
            try
            { 
                // 1. Connect to Lrrp
                SsibController.Instance.ConnectLrrp(ip, Options.Instance.LocationServerPort);

                // 2. Check Mnis Connection and Registration
                SsibController.Instance.GeneralConnection();

                SsibController.Instance.restartTimers();
            } 
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tags the sample as Triggered and stores InfoTime as text; marks are kept until
        /// ClearStoredMarks.
        /// </summary>
        public void InsertSampleMark(LrrpTriggeredReport report)
        {
            SampleMark sm = new SampleMark(SampleType.Triggered,
                                 report.RadioID,
                                 report.InboundRssi.DbmRssi,
                                 report.Latitude,
                                 report.Longitude,
                                 report.Altitude,
                                 report.LevelOfConfidence,
                                 report.InfoTime.ToString());
            _collectedPoints.Add(sm);
        }

        /// <summary>
        /// Same mapping as the triggered overload, tagged Immediate.
        /// </summary>
        public void InsertSampleMark(LrrpImmediateReport report)
        {
            SampleMark sm = new SampleMark(SampleType.Immediate,
                                 report.RadioID,
                                 report.InboundRssi.DbmRssi,
                                 report.Latitude,
                                 report.Longitude,
                                 report.Altitude,
                                 report.LevelOfConfidence,
                                 report.InfoTime.ToString());
            _collectedPoints.Add(sm);
        }

        public void SetPathAttribute(Constants.OUTPUT_FORMAT outputFormat, string path,string filename)
        {
            // A slash is added only when no filename is given, and path must then be non-null.
            // Example: "out" with an empty filename becomes "out/".
            if (string.IsNullOrEmpty(filename) && !path.EndsWith("/"))
            {
                path += "/";
            }
            _path = path;
            _filename = filename;
            _outputFormat = outputFormat;
        }

        public void GeneralConnection()
        {
            try
            {
                // Reconnects when not connected or when the MNIS address or port option changed.
                // The changed flags are cleared only after Connect returns, so a failed connect is
                // retried on the next call.
                if (!SsibMnisController.Instance.IsConnected
                    || Options.Instance.MnisPortChanged || Options.Instance.MnisIpChanged)
                {
                    SsibMnisController.Instance.Connect(Options.Instance.MnisIp, Options.Instance.MnisPort);
                    Options.Instance.MnisPortChanged = false;
                    Options.Instance.MnisIpChanged = false;
                }
                // BindPortChanged is cleared only once MnisSetup returns without throwing.
                if (!SsibMnisController.Instance.IsRegistered)
                {
                    SsibMnisController.Instance.MnisSetup((ushort)SsLrrpController.Instance.LocalPort);
                    Options.Instance.BindPortChanged = false;
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the generated file's path. It returns null when nothing is collected, or for KML
        /// and GPX when every point has latitude or longitude 0. Example: three marks all with
        /// Latitude 0 give 3 == 3 and null for KML, while CSV still writes them.
        /// </summary>
        public string SaveOutput()
        {
            string path = null;
            try
            {
                if ((_collectedPoints != null) && (_collectedPoints.Count > 0))
                {
                    // RETURN IF ALL POINTS HAVE LAT OR LON ZERO
                    if ((_collectedPoints.Count == _collectedPoints.Count(n => n.Latitude == 0 || n.Longitude == 0))
                        && (_outputFormat != Constants.OUTPUT_FORMAT.CSV))
                    {
                        return null;
                    }
                    // An unset or unknown format throws, and the exception reaches the caller.
                    switch (_outputFormat)
                    {
                        case Constants.OUTPUT_FORMAT.KML:
                            path = KMLController.Instance.GenerateKML(Path.Combine(_path,_filename), _collectedPoints);
                            break;
                        case Constants.OUTPUT_FORMAT.GPX:
                            path = GPXController.Instance.GenerateGPX(Path.Combine(_path,_filename), _collectedPoints);
                            break;
                        case Constants.OUTPUT_FORMAT.CSV:
                            path = CSVController.Instance.GenerateCSV(Path.Combine(_path, _filename), _collectedPoints);
                            break;
                        default:
                            throw new Exception("Format not specified.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return path;
        }
        #region RADIO
        /// <summary>
        /// Adds missing radios with their events wired and drops radios not in the list. Radios
        /// already present keep their state, and duplicate ids are added once. Every entry must be
        /// an int, or the foreach cast throws. The changes are made on a copy that then replaces
        /// the list, so the timer thread walking the list in use never sees it change.
        /// </summary>
        public void SetRadioList(ArrayList radioIds)
        {
            RadioController radio = null;
            List<RadioController> radios = new List<RadioController>(RadioList);
            foreach (int val in radioIds)
            {
                radio = radios.Find(x => x.ID == val);
                if (radio == null)
                {
                    radio = new RadioController(val);
                    radio.TriggeredRequest += new RadioController.ActionsDelegate(SendTriggeredRequestCallBack);
                    radio.StopRequest += new RadioController.ActionsDelegate(SendTriggeredStop);
                    radios.Add(radio);
                }
                radio = null;
            }
            // REMOVE RADIOS
            for (int i = 0; i < radios.Count; )
            {
                // i advances only when the radio is kept, since RemoveAt shifts the next radio
                // into slot i; Contains compares each id with the ArrayList's boxed entries by
                // Equals.
                if (!radioIds.Contains(radios.ElementAt(i).ID))
                {
                    radios.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            RadioList = radios;
        }

        /// <summary>
        /// Throws NullReferenceException when no radio with that id is in the list, for example an
        /// answer from a radio dropped by SetRadioList.
        /// </summary>
        public void FSMRadio(uint id, RadioController.EventsFSM evt)
        {
            RadioList.Find(x => x.ID == id).FSMETreatEvent(evt);
        }

        /// <summary>
        /// Sends one event to every radio in the list in use; used for Tick and MNISError.
        /// </summary>
        public void FSMRadio(RadioController.EventsFSM evt)
        {
            foreach (RadioController rc in RadioList)
            {
                rc.FSMETreatEvent(evt);
            }
        }
        #endregion RADIO

        /// <summary>
        /// Every radio gets MNISError before ticking resumes. While an immediate request is
        /// pending, WorkDuring and the tick count are kept so its 45-second window goes on;
        /// otherwise both go to 0. Both timers are restarted either way.
        /// </summary>
        public void restartTimers()
        {
            FSMRadio(RadioController.EventsFSM.MNISError);
            if (!_immediateRequest)
            {
                WorkDuring = 0;
                _tickImmediateTimeout = 0;
            }
            _workingTimer.Change(1000, 1000);
            _timeoutTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Drops every subscriber of all three events, not just one handler.
        /// </summary>
        public void ClearEvents()
        {
            OnTimeFinished = null;
            TimeoutHappened = null;
            FinishToSendHappened = null;
        }

        private void MNISServerErrorHandler()
        {
            // The window ends the survey on a failure, so the count left is dropped too, or the
            // next Connect restarts the countdown.
            _workingTimer.Change(-1,-1);
            _timeoutTimer.Change(-1, -1);
            WorkDuring = 0;
        }

        /// <summary>
        /// Calculate the Time for Every in Seconds
        /// </summary>
        /// <returns>Seconds</returns>
        private int EveryTimeToSecond()
        {
            // TimeSpan normalizes the parts, so 0h 0m 90s gives 90 seconds, the same as 0h 1m 30s.
            TimeSpan everyTime = new TimeSpan(Options.Instance.ReceivingRssiEveryHours,
                                Options.Instance.ReceivingRssiEveryMinutes,
                                Options.Instance.ReceivingRssiEverySeconds);
            return (int)everyTime.TotalSeconds;
        }

        /// <summary>
        /// Calculate the Time for During in Seconds
        /// </summary>
        /// <returns>Seconds</returns>
        private int DuringTimeToSecond()
        {
            // Same conversion for the survey length; 1h 0m 30s gives 3630.
            TimeSpan duringTime = new TimeSpan(Options.Instance.ReceivingRssiDuringHours,
                                            Options.Instance.ReceivingRssiDuringMinutes,
                                            Options.Instance.ReceivingRssiDuringSeconds);
            return (int)duringTime.TotalSeconds;
        }

        // This method is called by the timer delegate.
        private void OnTimedEvent(Object source)
        {
            // The stop runs only when the decrement lands exactly on 0. Example: WorkDuring 3
            // gives 2, 1, then 0 on the third tick, which stops the timer and sends the stops with
            // requester 1 on this timer thread.
            int num = --WorkDuring;
            if(num == 0){
                _workingTimer.Change(-1, -1);
                SendTriggeredStopToList(1);
            }
            
        }

        // This method is called by the timer delegate.
        private void TickEvent(Object source)
        {
            // The event fires on exactly the 45th tick since the last reset, so it is raised once
            // per window rather than every second after.
            ++_tickImmediateTimeout;
            if (_immediateRequest && (_tickImmediateTimeout == IMMEDIATE_TIMEOUT) && TimeoutHappened != null)
            {
                TimeoutHappened(0);
            }
            // Radios get Tick every second whether or not a survey runs.
            FSMRadio(RadioController.EventsFSM.Tick);
        }

        private void HandleLrrpError(int result)
        {
            // Only writes the error code to the console.
            System.Console.WriteLine("Can't Connect. error {0}", result);
        }

        private void HandleLrrpResponse(LrrpReport report, object state)
        {
            System.Console.WriteLine("Lrrp response arrived");
        }

        private void AnswerRequest(LrrpReport report, object obj)
        {
            // Answers with any other document id are ignored.
            if (report.DocumentId == TRIGGERED_ANSWER_MESSAGE_NO_DATA_TABLE)
            {
                FSMRadio(report.RadioID, RadioController.EventsFSM.RequestAnswer);
            }
            else
                if(report.DocumentId ==TRIGGERED_STOP_ANSWER_MESSAGE_NO_DATA_TABLE){
                    FSMRadio(report.RadioID, RadioController.EventsFSM.StopAnswer);
                }
        }

        public void PerformPortChanged()
        {
            try
            {
                // LRRP is disconnected first; if that throws, registration is left untouched.
                SsLrrpController.Instance.Disconnect();
            }
            catch (Exception)
            {
                throw;
            }

            // Deregisters the port from the last successful registration. IsRegistered is cleared
            // even if deregistration fails, so the next GeneralConnection registers the new port.
            if(SsibMnisController.Instance.IsRegistered){
                SsibMnisController.Instance.SetupDeregPort();
                SsibMnisController.Instance.IsRegistered = false;
            }
        }

        public void PerformMnisChanged()
        {
            // Both flags are cleared so the next GeneralConnection reconnects and registers again.
            SsibMnisController.Instance.Disconnect();
            SsibMnisController.Instance.IsConnected = false;
            SsibMnisController.Instance.IsRegistered = false;
        }
        #endregion // METHODS

    }
}
