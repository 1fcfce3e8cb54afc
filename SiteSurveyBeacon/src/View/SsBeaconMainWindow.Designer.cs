namespace SsOutboundUI.View
{
    partial class SsBeaconMainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.NumericUpDown AddNumericField(int x, int y, int maximum)
        {
            System.Windows.Forms.NumericUpDown field = new System.Windows.Forms.NumericUpDown();
            field.Location = new System.Drawing.Point(x, y);
            field.Size = new System.Drawing.Size(50, 20);
            field.Maximum = maximum;
            this.Controls.Add(field);
            return field;
        }

        private System.Windows.Forms.Label AddLabel(string text, int x, int y)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(x, y);
            label.Text = text;
            this.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.picBeacon = new System.Windows.Forms.PictureBox();
            this.picBeacon.Image = SiteSurveyBeacon.Properties.Resources.ic_beacon;
            this.picBeacon.Location = new System.Drawing.Point(12, 12);
            this.picBeacon.Size = new System.Drawing.Size(32, 32);
            this.Controls.Add(this.picBeacon);
            this.AddLabel(SiteSurveyBeacon.Properties.Resources.APPLICATION_NAME, 56, 20);

            this.AddLabel(SiteSurveyBeacon.Properties.Resources.FIELD_RADIO_IP, 12, 60);
            this.txtRadioIP = new System.Windows.Forms.TextBox();
            this.txtRadioIP.Location = new System.Drawing.Point(150, 57);
            this.txtRadioIP.Size = new System.Drawing.Size(170, 20);
            this.Controls.Add(this.txtRadioIP);

            this.AddLabel(SiteSurveyBeacon.Properties.Resources.FIELD_BIND_SOURCE_PORT, 12, 90);
            this.numSourcePort = this.AddNumericField(150, 87, 65535);
            this.numSourcePort.Minimum = 1;
            this.numSourcePort.Size = new System.Drawing.Size(80, 20);

            this.AddLabel(SiteSurveyBeacon.Properties.Resources.FIELD_BIND_PORT, 12, 120);
            this.numDestinationPort = this.AddNumericField(150, 117, 65535);
            this.numDestinationPort.Minimum = 1;
            this.numDestinationPort.Size = new System.Drawing.Size(80, 20);

            this.AddLabel("CAI Group ID:", 12, 150);
            this.txtCAIGroupID = new System.Windows.Forms.TextBox();
            this.txtCAIGroupID.Location = new System.Drawing.Point(150, 147);
            this.txtCAIGroupID.Size = new System.Drawing.Size(80, 20);
            this.Controls.Add(this.txtCAIGroupID);

            this.AddLabel("Talkgroup ID:", 12, 180);
            this.txtTalkgroupID = new System.Windows.Forms.TextBox();
            this.txtTalkgroupID.Location = new System.Drawing.Point(150, 177);
            this.txtTalkgroupID.Size = new System.Drawing.Size(80, 20);
            this.Controls.Add(this.txtTalkgroupID);

            this.AddLabel("Duration (h:m:s):", 12, 210);
            this.numDurationHours = this.AddNumericField(150, 207, 23);
            this.numDurationMinutes = this.AddNumericField(205, 207, 59);
            this.numDurationSeconds = this.AddNumericField(260, 207, 59);

            this.AddLabel(SiteSurveyBeacon.Properties.Resources.FIELD_INTERVALS, 12, 240);
            this.numIntervalHours = this.AddNumericField(150, 237, 23);
            this.numIntervalMinutes = this.AddNumericField(205, 237, 59);
            this.numIntervalSeconds = this.AddNumericField(260, 237, 59);

            this.btnStartStop = new System.Windows.Forms.Button();
            this.btnStartStop.Image = SiteSurveyBeacon.Properties.Resources.button_icon_play;
            this.btnStartStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartStop.Location = new System.Drawing.Point(12, 275);
            this.btnStartStop.Size = new System.Drawing.Size(100, 40);
            this.btnStartStop.Text = SiteSurveyBeacon.Properties.Resources.FIELD_BUTTON_START_LABEL;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            this.Controls.Add(this.btnStartStop);

            this.lblRemaining = this.AddLabel(string.Empty, 125, 289);

            this.btnHelp = new System.Windows.Forms.Button();
            this.btnHelp.Location = new System.Drawing.Point(210, 330);
            this.btnHelp.Size = new System.Drawing.Size(50, 30);
            this.btnHelp.Text = "?";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.Controls.Add(this.btnHelp);

            this.btnAbout = new System.Windows.Forms.Button();
            this.btnAbout.Image = SiteSurveyBeacon.Properties.Resources.about;
            this.btnAbout.Location = new System.Drawing.Point(270, 330);
            this.btnAbout.Size = new System.Drawing.Size(50, 30);
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            this.Controls.Add(this.btnAbout);

            this.ClientSize = new System.Drawing.Size(340, 372);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Icon = SiteSurveyBeacon.Properties.Resources.ic;
            this.Name = "SsBeaconMainWindow";
            this.Text = SiteSurveyBeacon.Properties.Resources.APPLICATION_NAME;
            this.Load += new System.EventHandler(this.SsBeaconMainWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SsBeaconMainWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picBeacon;
        private System.Windows.Forms.TextBox txtRadioIP;
        private System.Windows.Forms.NumericUpDown numSourcePort;
        private System.Windows.Forms.NumericUpDown numDestinationPort;
        private System.Windows.Forms.TextBox txtCAIGroupID;
        private System.Windows.Forms.TextBox txtTalkgroupID;
        private System.Windows.Forms.NumericUpDown numDurationHours;
        private System.Windows.Forms.NumericUpDown numDurationMinutes;
        private System.Windows.Forms.NumericUpDown numDurationSeconds;
        private System.Windows.Forms.NumericUpDown numIntervalHours;
        private System.Windows.Forms.NumericUpDown numIntervalMinutes;
        private System.Windows.Forms.NumericUpDown numIntervalSeconds;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.Label lblRemaining;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnAbout;
    }
}
