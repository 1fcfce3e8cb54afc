/*
 * Drives the main survey window. The user can run a timed triggered survey across the configured
 * radios or sample one radio on demand, and each accepted report becomes a row in the history
 * list. Work goes through the SsibController and SsibMnisController singletons: button handlers
 * start requests with InsertRowReport as the callback, and completion, timeout and failure come
 * back through events whose handlers re-post themselves with BeginInvoke when called off the UI
 * thread. FunctionState (Play = idle, Stop = survey running) and the controller's ImmediateRequest
 * flag decide which buttons the enable/disable helpers may switch, so callers must set both before
 * calling the helpers.
 */
namespace SsInboundUI.View
{
    using System;
    using System.Windows.Forms;

    using Garlevik.Lrrp.Model;

    using SsInboundController;
    using SsInboundController.Model;
    using SsInboundController.ControllerSSIB;

    using Options = SsInboundController.Model.Options;

    public partial class SsInboundMainWindow : Form
    {
        /// <summary>
        /// Exclusive upper bound, equal to 2^24: btnSample_Click accepts IDs 1 through 16777215,
        /// and its range message prints MAX_RADIO_ID - 1.
        /// </summary>
        public const int MAX_RADIO_ID = 16777216;

        /// <summary>
        /// Names what the Start button currently offers, not what is happening: Play means no
        /// survey is running, and Stop means a survey is running.
        /// </summary>
        private enum BtnFunctionState
        {
            Stop,
            Play
        }

        /// <summary>
        /// Read by the enable/disable helpers, the export and close handlers, and the timer tick,
        /// so it must change before those run. SetStartFunction and SetStopFunction change it
        /// synchronously only when already on the UI thread.
        /// </summary>
        private BtnFunctionState FunctionState = BtnFunctionState.Play;

        private int Interval;
        /// <summary>
        /// Runs UpdateBtnStartStatus on a pool thread once a second while a survey runs; created by
        /// StartSurveyTimer and disposed by StopSurveyTimer.
        /// </summary>
        private System.Threading.Timer SurveyTimer;
        /// <summary>
        /// Remaining survey time, shown on the Start button; UpdateBtnStartStatus decrements it.
        /// </summary>
        private TimeSpan SurveyTimeDuring;

        #region Controller Code

        public SsInboundMainWindow()
        {
            InitializeComponent();

            // Handlers are cleared before the four subscriptions below, because the controllers
            // are process-wide singletons that outlive this window.
            SsibMnisController.Instance.ClearEvents();
            SsibController.Instance.ClearEvents();

            SsibMnisController.Instance.OnMNISServerFailed += MNISFailed;
            SsibController.Instance.OnTimeFinished += FinishTriggeredReporting;
            SsibController.Instance.TimeoutHappened += TimeoutImmediateRequest;
            SsibController.Instance.FinishToSendHappened += FinishTriggeredRequesting;
        }

        /// <summary>
        /// Returns the button to its idle state. When called off the UI thread it only queues the
        /// change, so FunctionState is still Stop right after such a call returns.
        /// </summary>
        private void SetStartFunction()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => SetStartFunction()));
                return;
            }

            FunctionState = BtnFunctionState.Play;
            this.btnStart.Text = Properties.Resources.FIELD_START;
            this.btnStart.Image = Properties.Resources.button_icon_play;
        }

        /// <summary>
        /// Marks a survey as running. It is called from btnStart_Click on the UI thread, so
        /// FunctionState is Stop before the Disable helpers that follow it run.
        /// </summary>
        private void SetStopFunction()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => SetStopFunction()));
                return;
            }

            FunctionState = BtnFunctionState.Stop;
            this.btnStart.Text = Properties.Resources.FIELD_STOP;
            this.btnStart.Image = Properties.Resources.button_icon_stop;
        }
        #endregion

        private DialogResult settingsResult;
        private bool btnBackPressed = false;

        # region UI Actions
        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The settings dialog is a shared instance, so it is hidden rather than disposed and
            // can be shown again.
            settingsResult = SsInboundSettings.Instance.ShowDialog();

            SsInboundSettings.Instance.Hide();

            Repaint();

            // Start and the radio box are re-enabled, and Repaint runs, even when the dialog was
            // cancelled.
            this.btnStart.CustomStateEnabled = true;
            cbRadio.Enabled = true;

            if (settingsResult == DialogResult.Cancel)
            {
                return;
            }

            // Only settings that changed are passed on to the controller; OK with nothing changed
            // triggers neither call.
            if (SsInboundController.Model.Options.Instance.MnisIpChanged
                || SsInboundController.Model.Options.Instance.MnisPortChanged)
            {
                SsibController.Instance.PerformMnisChanged();
            }
            if (SsInboundController.Model.Options.Instance.BindPortChanged)
            {
                SsibController.Instance.PerformPortChanged();
            }
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {

            // Repaint is needed even if loading failed, because its else branch still fills the
            // Altitude header's unit placeholder.
            Options.LoadSettings();
            Repaint();

            // Without options, quick sampling is locked; btnStart_Click reports the same condition
            // when clicked.
            if (Options.Instance == null)
            {

                this.btnSample.CustomStateEnabled = false;
                cbRadio.Enabled = false;
                return;
            }


            // Invalid options (e.g. the empty default MNIS IP) must not stop the window from
            // showing: Settings lists the errors and Start reports the failure.
            try
            {
                Options.Instance.Validate();
                this.btnStart.CustomStateEnabled = true;
            }
            catch (InvalidObjectException)
            {
            }

        }

        /// <summary>
        /// Brings the list header and radio box in line with the current options; called on load
        /// and after every settings dialog.
        /// </summary>
        private void Repaint()
        {
            if (Options.Instance != null)
            {
                // Existing rows hold altitudes already converted to the old unit, so the history
                // and stored marks are dropped rather than mixed.
                if (Options.Instance.MeasurementSystemChanged)
                {
                    this.lvHistory.Items.Clear();
                    SsibController.Instance.ClearStoredMarks();
                    this.btnClearDisable();
                    this.btnExportDisable();
                }

                // The template is restored first because a previous call replaced {0}; formatting
                // an already formatted header would leave the old unit. METRIC gives "Altitude
                // (m)".
                lvHistory.Columns[5].Text = "Altitude ({0})";
                lvHistory.Columns[5].Text = Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.METRIC ?
                    string.Format(lvHistory.Columns[5].Text, "m") :
                    string.Format(lvHistory.Columns[5].Text, "ft");

                // The drop-down is rebuilt from the configured list each time, which also drops
                // IDs that btnSample_Click added during the session.
                this.cbRadio.Items.Clear();
                foreach (object radioId in Options.Instance.IndividualListRadios)
                {
                    this.cbRadio.Items.Add(radioId);
                }
            }
            else
            {
                // Uses the header's current text as the template; if it was already formatted it
                // has no placeholder and stays unchanged.
                lvHistory.Columns[5].Text = string.Format(lvHistory.Columns[5].Text, "m");
            }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            SsInboundAboutWindow aboutWindow = new SsInboundAboutWindow();
            aboutWindow.ShowDialog();
            aboutWindow.Dispose();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Exporting while a survey runs first requires stopping it. An idle window with an
            // empty history does nothing.
            if (FunctionState == BtnFunctionState.Stop)
            {
                if (MessageBox.Show(this, Properties.Resources.MESSAGE_INFO_STOP_SURVEY,
                        Properties.Resources.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The boxed 2 as sender makes btnStart_Click pass 2 rather than 0 to the stop
                    // call. FinishTriggeredReporting shows a message only for requester 1 or 0.
                    this.btnStart_Click(2, null);
                    this.SetStartFunction();
                    this.ShowExportFileWindow();
                }
            }
            else if (lvHistory != null && lvHistory.Items.Count > 0)
            {
                // Reached only when idle, so the rows cannot change while the export dialog is
                // open.
                this.ShowExportFileWindow();
            }
        }

        private void ShowExportFileWindow()
        {
            // The exporter receives the live list view and reads the rows as displayed, with
            // altitude already in the chosen unit.
            SsInBoundExportFileWindow exportWindow = new SsInBoundExportFileWindow(this.lvHistory);
            exportWindow.ShowDialog();
            exportWindow.Dispose();
        }

        /// <summary>
        /// Sends one immediate location request for the radio typed or picked in cbRadio. On
        /// success the request stays pending until InsertRowReport, TimeoutImmediateRequest or
        /// MNISFailed clears ImmediateRequest.
        /// </summary>
        private void btnSample_Click(object sender, EventArgs e)
        {
            int radioId;
            // Sample is disabled after each outcome. It is enabled again only by typing in or
            // selecting from cbRadio.
            if (this.cbRadio.Text.Trim() == "")
            {
                this.btnSample.CustomStateEnabled = false;
                MessageBox.Show(
                    this,
                    Properties.Resources.ERROR_RADIO_ID_EMPTY,
                    Properties.Resources.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
            else if (int.TryParse(this.cbRadio.Text, out radioId) && (radioId < MAX_RADIO_ID) && (radioId > 0))
            {

                // Reached for IDs 1 through 16777215; for example "0", "16777216" and non-numeric
                // text all fall to the range message below.
                try
                {

                    this.btnSample.CustomStateEnabled = false;
                    // A new ID is remembered for the rest of the session but is not written back
                    // to the options.
                    if (!this.cbRadio.Items.Contains(Convert.ToInt32(this.cbRadio.Text)))
                    {
                        this.cbRadio.Items.Add(radioId);
                    }
                    this.cbRadio.Enabled = false;

                    // Set before the Disable helpers, which act when idle only if this flag is
                    // set; otherwise Settings and Back would stay enabled during the request.
                    SsibController.Instance.ImmediateRequest = true;

                    this.btnSettingsDisable();
                    this.btnBackDisable();

                    // If Connect or the send throws, the catch block undoes every change above.
                    SsibController.Instance.Connect(Properties.Resources.LOCALHOST);

                    string item = this.cbRadio.Text.Trim();

                    // InsertRowReport receives the reply, possibly on another thread.
                    SsibController.Instance.SendImmediateRequest(item,
                        InsertRowReport);
                    this.cbRadio.Text = "";
                    // Restarts the controller's timeout count for this request;
                    // TimeoutImmediateRequest is raised if no reply comes in time.
                    SsibController.Instance.TickImmediateTimeout = 0;

                }
                catch (Exception)
                {

                    this.btnSample.CustomStateEnabled = false;
                    this.cbRadio.Enabled = true;
                    this.cbRadio.Text = "";
                    // Cleared before the Enable helpers, which refuse to enable while it is set.
                    SsibController.Instance.ImmediateRequest = false;
                    this.btnSettingsEnable();
                    this.btnBackEnable();
                    MessageBox.Show(this,
                        Properties.Resources.ERROR_MNIS_COMMUNICATION,
                        Properties.Resources.APPLICATION_NAME,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);

                }
            }
            else
            {
                // Also covers text that is not a whole number, since TryParse failure lands here.
                this.cbRadio.Text = "";
                this.btnSample.CustomStateEnabled = false;
                MessageBox.Show(
                    this,
                    string.Format(Properties.Resources.ERROR_ID_OUT_OF_RANGE, 1, MAX_RADIO_ID - 1),
                    Properties.Resources.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fires when a timeout occurs during Immediate Request.
        /// </summary>
        /// <param name="requester">Caller</param>
        private void TimeoutImmediateRequest(int requester)
        {
            // Clears the pending request so that a late reply is ignored by InsertRowReport and
            // buttons locked for the request can be used again.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => TimeoutImmediateRequest(requester)));
                return;
            }

            this.cbRadio.Enabled = true;
            this.btnStart.CustomStateEnabled = true;
            // Must precede the Enable helpers, which check this flag.
            SsibController.Instance.ImmediateRequest = false;
            this.btnSettingsEnable();
            this.btnBackEnable();
            MessageBox.Show("Timout to Immediate Request. Please retry later.");
        }

        /// <summary>
        /// Fires when a response to LRRP is received.
        /// </summary>
        /// <param name="report">Report of the radio</param>
        /// <param name="obj">Not used</param>
        private void InsertRowReport(Garlevik.Lrrp.Model.LrrpReport report, object obj)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => InsertRowReport(report, obj)));
                return;
            }

            // An immediate report counts only while ImmediateRequest is set, so a reply that
            // arrives after TimeoutImmediateRequest has cleared the flag is dropped.
            if (report is LrrpImmediateReport && SsibController.Instance.ImmediateRequest)
            {
                LrrpImmediateReport iReport = (LrrpImmediateReport)report;
                
                // Rows need an RSSI value, and outside indoor mode they also need a GPS fix. A
                // report that fails these checks still ends the immediate request below.
                if (iReport.InboundRssi != null)
                {
                    if (Options.Instance.IndoorSurvey || iReport.GPSPresence)
                    {
                        this.AddItemListView(iReport, this.lvHistory);
                        SsibController.Instance.InsertSampleMark(iReport);
                    }
                }
                // One reply, kept or not, completes the immediate request.
                SsibController.Instance.ImmediateRequest = false;
                this.cbRadio.Enabled = true;
                this.btnStart.CustomStateEnabled = true;
                this.btnSettingsEnable();
                this.btnBackEnable();
            }
            else if (report is LrrpTriggeredReport && FunctionState == BtnFunctionState.Stop)
            {
                // Triggered reports count only while a survey is running, so reports that arrive
                // after it stops are not listed.
                LrrpTriggeredReport tReport = (LrrpTriggeredReport)report;

                if (tReport.InboundRssi != null)
                {
                    if (Options.Instance.IndoorSurvey || tReport.GPSPresence)
                    {
                        this.AddItemListView(tReport, this.lvHistory);
                        SsibController.Instance.InsertSampleMark(tReport);
                    }
                }

                // The controller is told about every triggered report from a running survey,
                // whether or not a row was added.
                SsibController.Instance.FSMRadio(tReport.RadioID, RadioController.EventsFSM.TriggeredReport);
            }
            // Runs for every report, but these helpers enable only when the list has rows.
            this.btnExportEnable();
            this.btnClearEnable();
        }

        /// <summary>
        /// Enables only when idle with no immediate request pending. For this to succeed,
        /// FunctionState and ImmediateRequest must be updated first.
        /// </summary>
        private void btnSettingsEnable()
        {
            if (FunctionState == BtnFunctionState.Play && !SsibController.Instance.ImmediateRequest)
            {
                this.btnSettings.CustomStateEnabled = true;
            }
        }

        /// <summary>
        /// Disables only while a survey runs or an immediate request is pending; in any other state
        /// the button is left as it is.
        /// </summary>
        private void btnSettingsDisable()
        {
            if (FunctionState == BtnFunctionState.Stop || SsibController.Instance.ImmediateRequest)
            {
                this.btnSettings.CustomStateEnabled = false;
            }
        }

        /// <summary>
        /// Enables back button control
        /// </summary>
        private void btnBackEnable()
        {
            if (FunctionState == BtnFunctionState.Play && !SsibController.Instance.ImmediateRequest)
            {
                this.btnBack.CustomStateEnabled = true;
            }
        }

        /// <summary>
        /// Disables back button control
        /// </summary>
        private void btnBackDisable()
        {
            if (FunctionState == BtnFunctionState.Stop || SsibController.Instance.ImmediateRequest)
            {
                this.btnBack.CustomStateEnabled = false;
            }
        }

        /// <summary>
        /// Enable and Disable depend on the row count, so call them after adding or clearing rows.
        /// </summary>
        private void btnClearEnable()
        {
            if (lvHistory.Items.Count > 0)
            {
                this.btnClear.CustomStateEnabled = true;
            }
        }

        /// <summary>
        /// Acts only on an empty list, so call it after Items.Clear.
        /// </summary>
        private void btnClearDisable()
        {
            if (lvHistory.Items.Count == 0)
            {
                this.btnClear.CustomStateEnabled = false;
            }
        }

        private void btnSampleEnable()
        {
            this.btnSample.CustomStateEnabled = true;
        }

        private void btnSampleDisable()
        {
            if (lvHistory.Items.Count == 0)
            {
                this.btnSample.CustomStateEnabled = false;
            }
        }

        private void btnExportEnable()
        {
            if (lvHistory.Items.Count > 0)
            {
                this.btnExport.CustomStateEnabled = true;
            }
        }

        private void btnExportDisable()
        {

            if (lvHistory.Items.Count == 0)
            {
                this.btnExport.CustomStateEnabled = false;
            }
        }

        private void StopAnswer(LrrpReport report, object obj)
        {
            if (SurveyTimer != null)
            {
                SurveyTimer.Dispose();
            }
        }

        /// <summary>
        /// Stops the countdown ticks. SurveyTimer is not set to null, so a second call just
        /// disposes again.
        /// </summary>
        private void StopSurveyTimer()
        {
            if (SurveyTimer != null)
            {
                SurveyTimer.Dispose();
            }
        }
        private void UpdateBtnStartStatus()
        {

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => UpdateBtnStartStatus()));
                return;
            }

            // Each tick removes one second first, so a 0h 1m 0s survey shows 00:00:59 on the first
            // tick; once the value drops below zero the text stops changing, but the timer keeps
            // firing until StopSurveyTimer. A tick that lands after the button went back to Start
            // leaves the text alone.
            SurveyTimeDuring = SurveyTimeDuring.Subtract(TimeSpan.FromSeconds(1));
            if (SurveyTimeDuring.TotalSeconds >= 0 && FunctionState == BtnFunctionState.Stop)
            {
                // The leading spaces push the text clear of the left-aligned icon. TimeSpan prints
                // as hh:mm:ss, for example "00:04:59".
                this.btnStart.Text = "            " + Properties.Resources.FIELD_STOP + Properties.Resources.WHITE_SPACE + SurveyTimeDuring.ToString();
            }
        }

        private void StartSurveyTimer()
        {
            // Builds the survey length from the options; for example 1 h 0 min 30 s starts at
            // 01:00:30.
            SurveyTimeDuring = new TimeSpan(Options.Instance.ReceivingRssiDuringHours, Options.Instance.ReceivingRssiDuringMinutes, Options.Instance.ReceivingRssiDuringSeconds);
            // Due time 0 makes the first tick immediate, so the button shows one second less
            // straight away; period 1000 ms.
            SurveyTimer = new System.Threading.Timer((e) => UpdateBtnStartStatus(), null, 0, 1000);
        }

        /// <summary>
        /// Both starts and stops a survey, depending on FunctionState. Stops are also requested
        /// from btnExport_Click, which passes a boxed 2 as sender.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (FunctionState == BtnFunctionState.Play)
            {
                // Checked first so that a null-options click leaves the window idle.
                if (SsInboundController.Model.Options.Instance == null)
                {
                    MessageBox.Show(this, Properties.Resources.ERROR_OPTIONS_NULL, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Each survey starts with an empty history and no stored marks.
                    if (lvHistory.Items.Count != 0)
                    {
                        lvHistory.Items.Clear();
                        SsibController.Instance.ClearStoredMarks();
                        this.btnExportDisable();
                        this.btnClearDisable();
                    }

                    SsibController.Instance.Connect(Properties.Resources.LOCALHOST);

                    // From here on FunctionState is Stop, which the Disable calls below rely on.
                    SetStopFunction();

                    this.StartSurveyTimer();

                    SsibController.Instance.ClearStoredIds();

                    SsibController.Instance.ThreadSendTriggeredRequestToList(InsertRowReport);

                    // Settings and Back stay disabled until FinishTriggeredReporting or MNISFailed
                    // re-enables them.
                    this.btnSettingsDisable();
                    this.btnBackDisable();
                    // Start stays disabled until FinishTriggeredRequesting re-enables it after all
                    // requests are sent, so a stop cannot be issued in the middle of sending.
                    this.btnStart.CustomStateEnabled = false;
                    this.btnSample.CustomStateEnabled = false;

                }
                catch (Exception)
                {
                    this.btnSample.CustomStateEnabled = false;
                    MessageBox.Show(this,
                        Properties.Resources.ERROR_MNIS_COMMUNICATION,
                        Properties.Resources.APPLICATION_NAME,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                Cursor.Current = Cursors.Arrow;
            }
            else
            {
                // Disabled until the stop completes and FinishTriggeredReporting re-enables it, so
                // repeated clicks do not send repeated stops.
                this.btnStart.CustomStateEnabled = false;

                // A real click passes the button as sender, which never equals 2, so it sends
                // requester 0.
                if (sender.Equals(2))
                {
                    SsibController.Instance.ThreadSendTriggeredStopToList(2);
                }
                else
                {
                    SsibController.Instance.ThreadSendTriggeredStopToList(0);
                }
            }
        }

        /// <summary>
        /// Each call moves the Start button countdown down by one second and lowers Interval by
        /// one.
        /// </summary>
        private void SendLRRPRequestTimer_Tick(object sender, EventArgs e)
        {
            this.UpdateBtnStartStatus();
            Interval--;
        }

        //Finish to send request
        private void FinishTriggeredRequesting()
        {
            // Re-enables Start, which btnStart_Click disabled while the triggered requests were
            // being sent, so the running survey can be stopped.
            this.btnStart.CustomStateEnabled = true;
        }

        /* Finish to receive any response */
        private void FinishTriggeredReporting(int requester)
        {
            // Brings the window back to idle once a survey ends, whether it finished or was
            // stopped.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => FinishTriggeredReporting(requester)));
                return;
            }

            StopSurveyTimer();
            // Runs on the UI thread here, so FunctionState is Play before the Enable helpers check
            // it.
            SetStartFunction();
            this.btnStart.CustomStateEnabled = true;
            this.btnSettingsEnable();
            this.btnBackEnable();

            // An immediate sample still pending keeps the radio box locked until its own reply or
            // timeout.
            if (!SsibController.Instance.ImmediateRequest)
            {
                cbRadio.Enabled = true;
            }


            // Requester 1 reports completion and 0 reports a stop. Other values, such as the 2
            // sent from btnExport_Click, show no message because the export dialog follows.
            if (requester == 1)
            {
                MessageBox.Show(Properties.Resources.MESSAGE_SURVEY_COMPLETED_SUCCESS,
                    Properties.Resources.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else if (requester == 0)
            {
                MessageBox.Show(Properties.Resources.MESSAGE_SURVEY_STOPPED_SUCCESS,
                    Properties.Resources.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Resets every survey and sample state, so the window is idle after a server failure
        /// whichever operation was running.
        /// </summary>
        private void MNISFailed()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => MNISFailed()));
                return;
            }

            StopSurveyTimer();
            SetStartFunction();
            // Cleared before the Enable helpers, which would otherwise refuse.
            SsibController.Instance.ImmediateRequest = false;
            this.btnSettingsEnable();
            this.btnBackEnable();
            // Sample remains disabled until the user types in or selects from the radio box.
            this.btnSample.CustomStateEnabled = false;
            this.cbRadio.Enabled = true;
            MessageBox.Show(Properties.Resources.MESSAGE_INFO_MNIS_FAILED,
                Properties.Resources.APPLICATION_NAME,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
        #endregion


        private void btnClear_Click(object sender, EventArgs e)
        {
            this.ClearSurveyHistory();
        }

        /// <summary>
        /// Inserts one immediate report as the newest row. Column order must match lvHistory: ID,
        /// Time, Type, Latitude, Longitude, Altitude, GPS %, RSSI.
        /// </summary>
        private void AddItemListView(LrrpImmediateReport iReport, ListView lv)
        {
            string latStr = string.Empty;
            string lonStr = string.Empty;
            string altStr = string.Empty;

            // If either coordinate is exactly 0, all three position columns stay empty, altitude
            // included.
            if (iReport.Latitude != 0 && iReport.Longitude != 0)
            {
                bool isLatitude;
                bool isFormatDecimal;

                isLatitude = true;
                // isFormatDecimal is true only for the SIGNAL format; otherwise
                // DegreeToDegreeMinSec gets false.
                isFormatDecimal = Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL;
                latStr = Util.DegreeToDegreeMinSec(iReport.Latitude, isLatitude, isFormatDecimal);

                isLatitude = false;
                isFormatDecimal = Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL;
                lonStr = Util.DegreeToDegreeMinSec(iReport.Longitude, isLatitude, isFormatDecimal);

                if (Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH)
                {
                    // Converts in place on the report. InsertRowReport calls this before
                    // InsertSampleMark, so the stored mark carries the converted altitude too.
                    iReport.Altitude = Util.MeterToFeet(iReport.Altitude);
                }
                // At most three decimals, trailing zeros dropped: 123.45678 gives "123.457" and 10
                // gives "10".
                altStr = String.Format("{0:0.###}", iReport.Altitude);
            }

            // LevelOfConfidence fills the GPS % column. InboundRssi is not null here because
            // InsertRowReport checks it first.
            var row = new ListViewItem(new string[] {
                iReport.RadioID.ToString(),
                iReport.InfoTime.ToString(),
				"IMMED",
                latStr,
                lonStr,
                altStr,
                iReport.LevelOfConfidence.ToString(),
                iReport.InboundRssi.DbmRssi.ToString()
            });

            // Index 0 puts the newest report at the top.
            lv.Items.Insert(0, row);
        }

        /// <summary>
        /// Same as the immediate overload, including the in-place altitude conversion, but the row
        /// type is "TRIGG".
        /// </summary>
        private void AddItemListView(LrrpTriggeredReport tReport, ListView lv)
        {
            string latStr = string.Empty;
            string lonStr = string.Empty;
            string altStr = string.Empty;

            if (tReport.Latitude != 0 && tReport.Longitude != 0)
            {
                bool isLatitude;
                bool isFormatDecimal;

                isLatitude = true;
                isFormatDecimal = Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL;
                latStr = Util.DegreeToDegreeMinSec(tReport.Latitude, isLatitude, isFormatDecimal);

                isLatitude = false;
                isFormatDecimal = Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL;
                lonStr = Util.DegreeToDegreeMinSec(tReport.Longitude, isLatitude, isFormatDecimal);

                if (Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH)
                {
                    tReport.Altitude = Util.MeterToFeet(tReport.Altitude);
                }
                altStr = String.Format("{0:0.###}", tReport.Altitude);
            }

            var row = new ListViewItem(new string[] {
                tReport.RadioID.ToString(),
                tReport.InfoTime.ToString(),
				"TRIGG",
                latStr,
                lonStr,
                altStr,
                tReport.LevelOfConfidence.ToString(),
                tReport.InboundRssi.DbmRssi.ToString() });

            lv.Items.Insert(0, row);
        }

        private void ClearSurveyHistory()
        {
            if (DialogResult.Yes ==
                MessageBox.Show(this,
                Properties.Resources.MESSAGE_INFO_CLEAR_MARKS,
                Properties.Resources.APPLICATION_NAME,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                // Rows and stored marks are cleared together; Export and Clear are disabled only
                // after the list is empty.
                this.lvHistory.Items.Clear();
                SsibController.Instance.ClearStoredMarks();
                this.btnExportDisable();
                this.btnClearDisable();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            SsibController.Instance.ClearStoredMarks();
            // Hide does not raise FormClosing, so this flag tells a later close of the hidden
            // window not to end the process.
            btnBackPressed = true;
            this.Hide();
        }

        private void cbRadio_KeyPressed(object sender, KeyPressEventArgs e)
        {
            // Keys outside the class of digits, '^', '+', space and backspace (\b means backspace
            // inside a .NET character class) are swallowed; space is then swallowed by the next
            // branch.
            if (System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "[^0-9^ + \\b ]"))
            {
                e.Handled = true;
            }
            else if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
            else if (cbRadio.Text.Trim().Length <= 1 && e.KeyChar == (char)Keys.Back)
            {
                // KeyPress runs before the edit, so a backspace on one remaining character, for
                // example "7", leaves the box empty and locks Sample.
                this.btnSample.CustomStateEnabled = false;
            }
            else if (cbRadio.Text.Trim().Length == 0 && e.KeyChar == ' ')
            {
                this.btnSample.CustomStateEnabled = false;
            }
            else if (cbRadio.Text.Length < 8)
            {
                // Any allowed key that is not a deleting backspace enables Sample while the text
                // is under eight characters, the box's MaxLength.
                this.btnSample.CustomStateEnabled = true;
            }
        }

        /// <summary>
        /// Picking a listed ID enables Sample without typing.
        /// </summary>
        private void cbRadioItemSelected(object sender, EventArgs e)
        {
            this.btnSample.CustomStateEnabled = true;
        }

        /// <summary>
        /// Closing during a survey asks for confirmation. Closing otherwise ends the process unless
        /// the window was hidden with Back.
        /// </summary>
        private void SsInboundMainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.FunctionState == BtnFunctionState.Stop)
            {

                if (DialogResult.No ==
                        MessageBox.Show(this,
                                        Properties.Resources.MESSAGE_EXIT_CONFIRMATION,
                                        Properties.Resources.APPLICATION_NAME,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question))
                {
                    e.Cancel = true;
                }
                else
                {
                    //if sent a triggered msg, send a stop triggered (indicating this is full stop)

                    SsibController.Instance.SendTriggeredStopToList(0);

                    // Environment.Exit below ends the process here, so the flag reset at the end
                    // is not reached on this path.
                    SsibController.Instance.ClearStoredMarks();
                    SsibController.Instance.Release();

                    Environment.Exit(0);
                }

            }
            else
            {
                SsibController.Instance.ClearStoredMarks();
                SsibController.Instance.Release();

                // After Back, the controller is still released here, but the process keeps
                // running.
                if (!btnBackPressed)
                {
                    Environment.Exit(0);
                }
            }

            // Reached only when the process did not exit, so the next close behaves normally.
            btnBackPressed = false;

        }

        private void ExitApplication()
        {
        }

        /// <summary>
        /// Open Help when the user click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help file is looked for next to the executable.
                string helpFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), Properties.Resources.HELP_FILE);
                if (System.IO.File.Exists(helpFile))
                {
                    System.Diagnostics.Process myProc = new System.Diagnostics.Process();
                    // Elsewhere than Windows, xdg-open is started directly with the file path as
                    // its argument.
                    if (!SsInboundController.Util.IsWindows())
                    {
                        System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo("xdg-open", helpFile);
                        StartInfo.UseShellExecute = false;
                        myProc.StartInfo = StartInfo;
                    }
                    else
                    {
                        // On Windows the file is shell-executed, so it opens in the program
                        // associated with its type.
                        System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo(helpFile);
                        StartInfo.UseShellExecute = true;
                        myProc.StartInfo = StartInfo;
                    }
                    myProc.Start();
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.ERROR_HELPFILE_NOT_FOUND, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                // Failures such as a missing launcher are reported with their message instead of
                // escaping the click handler.
                MessageBox.Show(this, string.Format(Properties.Resources.ERROR_UNABLE_TO_LOAD_HELP_FILE, ex.Message), Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
