using System;
using System.Windows.Forms;
using SiteSurveyBeacon;
using SiteSurveyBeacon.Properties;

namespace SsOutboundUI.View
{
    /// <summary>
    /// The beacon's window: shows Options.Instance, and Start sends the beacon to the talkgroup's
    /// group address for the chosen duration, counting the remaining time down.
    /// </summary>
    public partial class SsBeaconMainWindow : Form
    {
        #region Constants
        /// <summary>
        /// Bounds of what Pritatro.Util.GetIPAddress can address: the network ID is one byte and
        /// the talkgroup ID fills the remaining three.
        /// </summary>
        public const int MIN_CAI_GROUP_ID = 1;
        /// <summary>
        /// Keeps the (byte) cast in btnStartStop_Click lossless; 256 would wrap to 0.
        /// </summary>
        public const int MAX_CAI_GROUP_ID = 255;
        public const int MIN_TALKGROUP_ID = 1;
        /// <summary>
        /// 0xFFFFFF is 16,777,215, the largest value three bytes can hold.
        /// </summary>
        public const int MAX_TALKGROUP_ID = 0xFFFFFF;
        #endregion

        private BeaconCommunication _beaconCommunication;
        private TimeSpan _remaining;
        private bool _running;

        public SsBeaconMainWindow()
        {
            InitializeComponent();
        }

        private void SsBeaconMainWindow_Load(object sender, EventArgs e)
        {
            // Loads the stored settings before Options.Instance is read below.
            Options.LoadSettings();
            Options options = Options.Instance;
            txtRadioIP.Text = options.RadioIP;
            // Each stored value must lie within its field's Minimum and Maximum, or the
            // NumericUpDown Value setter throws while the window loads.
            numSourcePort.Value = options.BindSourcePort;
            numDestinationPort.Value = options.DestinationPort;
            txtCAIGroupID.Text = options.CAIGroupID.ToString();
            txtTalkgroupID.Text = options.TalkgroupID.ToString();
            numDurationHours.Value = options.DurationHours;
            numDurationMinutes.Value = options.DurationMinutes;
            numDurationSeconds.Value = options.DurationSeconds;
            numIntervalHours.Value = options.TimeIntervalHours;
            numIntervalMinutes.Value = options.TimeIntervalMinutes;
            numIntervalSeconds.Value = options.TimeIntervalSeconds;
        }

        /// <summary>
        /// Checks the fields and copies them into Options.Instance. Returns the error text to
        /// show, or null when every field is valid.
        /// </summary>
        private string ReadFields()
        {
            int caiGroupID, talkgroupID;
            if (!Pritatro.Util.IsValidIP(txtRadioIP.Text))
                return Resources.FIELD_RADIO_IP + " " + txtRadioIP.Text;
            if (!int.TryParse(txtCAIGroupID.Text, out caiGroupID) || caiGroupID < MIN_CAI_GROUP_ID || caiGroupID > MAX_CAI_GROUP_ID)
                return String.Format(Resources.ERROR_INVALID_CAI_GROUP_NETWORK, MIN_CAI_GROUP_ID, MAX_CAI_GROUP_ID);
            if (!int.TryParse(txtTalkgroupID.Text, out talkgroupID) || talkgroupID < MIN_TALKGROUP_ID || talkgroupID > MAX_TALKGROUP_ID)
                return String.Format(Resources.ERROR_INVALID_TALKGROUP_ID, MIN_TALKGROUP_ID, MAX_TALKGROUP_ID);

            // The fields allow at most 23:59:59, so neither span ever reaches a day.
            TimeSpan during = new TimeSpan((int)numDurationHours.Value, (int)numDurationMinutes.Value, (int)numDurationSeconds.Value);
            TimeSpan every = new TimeSpan((int)numIntervalHours.Value, (int)numIntervalMinutes.Value, (int)numIntervalSeconds.Value);
            // The beacon counts down to exactly zero, so both times need at least one second.
            if (during.TotalSeconds < 1 || every.TotalSeconds < 1)
                return Resources.FIELD_INTERVALS + " " + every + " / " + during;

            Options options = Options.Instance;
            options.RadioIP = txtRadioIP.Text;
            options.BindSourcePort = (ushort)numSourcePort.Value;
            options.DestinationPort = (int)numDestinationPort.Value;
            options.CAIGroupID = caiGroupID;
            options.TalkgroupID = talkgroupID;
            // The span stays under a day, so Hours, Minutes and Seconds give back the field
            // values; for example, 0:10:00 stores 0, 10 and 0.
            options.DurationHours = during.Hours;
            options.DurationMinutes = during.Minutes;
            options.DurationSeconds = during.Seconds;
            options.TimeIntervalHours = every.Hours;
            options.TimeIntervalMinutes = every.Minutes;
            options.TimeIntervalSeconds = every.Seconds;
            return null;
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // _running only becomes true after _beaconCommunication is assigned, so it is set
            // here.
            if (_running)
            {
                _beaconCommunication.StopBeacon(null);
                SetRunning(false);
                return;
            }

            // ReadFields copies nothing into Options unless every check passes, so a rejected
            // start leaves the options unchanged.
            string error = ReadFields();
            if (error != null)
            {
                MessageBox.Show(this, error, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Options options = Options.Instance;
            options.SaveSettings();

            // Rebuilt from the values that ReadFields just stored, so it matches what the fields
            // showed.
            TimeSpan during = new TimeSpan(options.DurationHours, options.DurationMinutes, options.DurationSeconds);
            TimeSpan every = new TimeSpan(options.TimeIntervalHours, options.TimeIntervalMinutes, options.TimeIntervalSeconds);
            // The (byte) cast is lossless because ReadFields limits the CAI group ID to 1 to 255.
            _beaconCommunication = new BeaconCommunication(Pritatro.Util.GetIPAddress((byte)options.CAIGroupID, options.TalkgroupID), options.DestinationPort.ToString());
            // Handlers, _remaining and _running are all set before StartBeacon, so the first tick
            // finds the countdown at the full duration.
            _beaconCommunication.TickEvent += BeaconTick;
            _beaconCommunication.FinishEvent += BeaconFinished;
            _remaining = during;
            SetRunning(true);
            _beaconCommunication.StartBeacon(during, every);
        }

        /// <summary>
        /// Ticks and the finish arrive on the beacon's timer thread.
        /// </summary>
        private void BeaconTick()
        {
            // BeginInvoke queues the update on the UI thread without blocking the timer thread.
            BeginInvoke((MethodInvoker)delegate
            {
                // A tick queued before Stop was pressed is dropped instead of writing to the
                // cleared label.
                if (!_running)
                    return;
                // Each tick takes one second off; a ten-minute run shows 00:09:59 after the first
                // tick.
                _remaining = _remaining.Subtract(TimeSpan.FromSeconds(1));
                lblRemaining.Text = _remaining.ToString();
            });
        }

        private void BeaconFinished()
        {
            BeginInvoke((MethodInvoker)delegate { SetRunning(false); });
        }

        private void SetRunning(bool running)
        {
            _running = running;
            btnStartStop.Text = running ? Resources.FIELD_BUTTON_STOP_LABEL : Resources.FIELD_BUTTON_START_LABEL;
            btnStartStop.Image = running ? Resources.button_icon_stop : Resources.button_icon_play;
            picBeacon.Image = running ? Resources.ic_alarm : Resources.ic_beacon;
            lblRemaining.Text = running ? _remaining.ToString() : string.Empty;
            // Only the input fields are toggled, so the buttons stay enabled and Stop can still be
            // pressed while running.
            foreach (Control control in Controls)
            {
                if (control is TextBox || control is NumericUpDown)
                    control.Enabled = !running;
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The help file is looked up next to the executable, not in the working directory.
            string helpFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), Resources.HELP_FILE);
            try
            {
                if (System.IO.File.Exists(helpFile))
                {
                    // Outside Windows the file goes to xdg-open; on Windows the shell opens it by
                    // file association.
                    System.Diagnostics.ProcessStartInfo startInfo = Pritatro.Util.IsWindows()
                        ? new System.Diagnostics.ProcessStartInfo(helpFile) { UseShellExecute = true }
                        : new System.Diagnostics.ProcessStartInfo("xdg-open", helpFile) { UseShellExecute = false };
                    // A failure to start a viewer lands in the catch below and shows the load
                    // error.
                    System.Diagnostics.Process.Start(startInfo);
                }
                else
                {
                    MessageBox.Show(this, String.Format(Resources.ERROR_HELPFILE_NOT_FOUND, helpFile), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, String.Format(Resources.ERROR_UNABLE_TO_LOAD_HELP_FILE, helpFile), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it.
            using (Form about = new Form())
            {
                about.Text = Resources.APPLICATION_NAME;
                about.Icon = Resources.ic;
                about.ClientSize = new System.Drawing.Size(520, 400);
                about.StartPosition = FormStartPosition.CenterParent;
                TextBox disclaimer = new TextBox();
                disclaimer.Multiline = true;
                disclaimer.ReadOnly = true;
                disclaimer.ScrollBars = ScrollBars.Vertical;
                disclaimer.Dock = DockStyle.Fill;
                // CRLF is folded to LF first, so either line ending becomes one
                // Environment.NewLine; replacing LF alone would turn CRLF into CR CR LF on
                // Windows.
                disclaimer.Text = Resources.APPLICATION_NAME + Environment.NewLine + Environment.NewLine + Constants.Disclaimer.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                about.Controls.Add(disclaimer);
                // Once the dialog is shown, the caret goes to the start with nothing selected.
                about.Shown += delegate { disclaimer.Select(0, 0); };
                about.ShowDialog(this);
            }
        }

        private void SsBeaconMainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a running beacon before the window closes.
            if (_running)
                _beaconCommunication.StopBeacon(null);
        }
    }
}
