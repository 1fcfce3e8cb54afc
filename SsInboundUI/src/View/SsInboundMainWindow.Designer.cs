namespace SsInboundUI.View
{
    partial class SsInboundMainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SsInboundMainWindow));
            this.pbBar = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.gbLogo = new System.Windows.Forms.GroupBox();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.gbList = new System.Windows.Forms.GroupBox();
            this.lvHistory = new System.Windows.Forms.ListView();
            this.ID_Radio = new System.Windows.Forms.ColumnHeader();
            this.Time = new System.Windows.Forms.ColumnHeader();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.Lat = new System.Windows.Forms.ColumnHeader();
            this.longitude = new System.Windows.Forms.ColumnHeader();
            this.Altitude = new System.Windows.Forms.ColumnHeader();
            this.GPS = new System.Windows.Forms.ColumnHeader();
            this.RSSI = new System.Windows.Forms.ColumnHeader();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.lRadioID = new System.Windows.Forms.Label();
            this.gbControl = new System.Windows.Forms.GroupBox();
            this.gbQuick = new System.Windows.Forms.GroupBox();
            this.cbRadio = new System.Windows.Forms.ComboBox();
            this.btnClear = new CustomControls.SiteSurveyButton();
            this.btnExport = new CustomControls.SiteSurveyButton();
            this.btnSample = new CustomControls.SiteSurveyButton();
            this.btnStart = new CustomControls.SiteSurveyButton();
            this.btnSettings = new CustomControls.SiteSurveyButton();
            this.btnBack = new CustomControls.SiteSurveyButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.gbLogo.SuspendLayout();
            this.gbSettings.SuspendLayout();
            this.gbList.SuspendLayout();
            this.gbControl.SuspendLayout();
            this.gbQuick.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbBar
            // 
            this.pbBar.ErrorImage = null;
            this.pbBar.Image = ((System.Drawing.Image)(resources.GetObject("pbBar.Image")));
            this.pbBar.Location = new System.Drawing.Point(999, -1);
            this.pbBar.Name = "pbBar";
            this.pbBar.Size = new System.Drawing.Size(65, 618);
            this.pbBar.TabIndex = 0;
            this.pbBar.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(21, 13);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(212, 51);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // gbLogo
            // 
            this.gbLogo.Controls.Add(this.pictureBox2);
            this.gbLogo.Location = new System.Drawing.Point(12, 15);
            this.gbLogo.Name = "gbLogo";
            this.gbLogo.Size = new System.Drawing.Size(252, 70);
            this.gbLogo.TabIndex = 3;
            this.gbLogo.TabStop = false;
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.btnSettings);
            this.gbSettings.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.gbSettings.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbSettings.Location = new System.Drawing.Point(12, 103);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(252, 75);
            this.gbSettings.TabIndex = 4;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Survey Settings";
            // 
            // gbList
            // 
            this.gbList.Controls.Add(this.lvHistory);
            this.gbList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.gbList.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbList.Location = new System.Drawing.Point(270, 15);
            this.gbList.Name = "gbList";
            this.gbList.Size = new System.Drawing.Size(725, 504);
            this.gbList.TabIndex = 5;
            this.gbList.TabStop = false;
            this.gbList.Text = "Survey History";
            // 
            // lvHistory
            // 
            this.lvHistory.AutoArrange = false;
            this.lvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ID_Radio,
            this.Time,
            this.Type,
            this.Lat,
            this.longitude,
            this.Altitude,
            this.GPS,
            this.RSSI});
            this.lvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvHistory.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvHistory.FullRowSelect = true;
            this.lvHistory.GridLines = true;
            this.lvHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvHistory.LabelWrap = false;
            this.lvHistory.Location = new System.Drawing.Point(3, 17);
            this.lvHistory.Name = "lvHistory";
            this.lvHistory.ShowGroups = false;
            this.lvHistory.Size = new System.Drawing.Size(719, 484);
            this.lvHistory.TabIndex = 0;
            this.lvHistory.TabStop = false;
            this.lvHistory.UseCompatibleStateImageBehavior = false;
            this.lvHistory.View = System.Windows.Forms.View.Details;
            // 
            // ID_Radio
            // 
            this.ID_Radio.Tag = "";
            this.ID_Radio.Text = "ID";
            this.ID_Radio.Width = 40;
            // 
            // Time
            // 
            this.Time.Text = "Time";
            this.Time.Width = 138;
            // 
            // Type
            // 
            this.Type.Text = "Type";
            this.Type.Width = 54;
            // 
            // Lat
            // 
            this.Lat.Text = "Latitude";
            this.Lat.Width = 113;
            // 
            // longitude
            // 
            this.longitude.Text = "Longitude";
            this.longitude.Width = 113;
            // 
            // Altitude
            // 
            this.Altitude.Text = "Altitude ({0})";
            this.Altitude.Width = 77;
            // 
            // GPS
            // 
            this.GPS.Text = "GPS %";
            this.GPS.Width = 63;
            // 
            // RSSI
            // 
            this.RSSI.Text = "RSSI (dBm)";
            this.RSSI.Width = 87;
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnHelp.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Location = new System.Drawing.Point(906, 525);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(40, 40);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnAbout.FlatAppearance.BorderSize = 0;
            this.btnAbout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnAbout.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Location = new System.Drawing.Point(952, 525);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(40, 40);
            this.btnAbout.TabIndex = 10;
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // lRadioID
            // 
            this.lRadioID.AutoSize = true;
            this.lRadioID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lRadioID.Location = new System.Drawing.Point(20, 33);
            this.lRadioID.Name = "lRadioID";
            this.lRadioID.Size = new System.Drawing.Size(55, 15);
            this.lRadioID.TabIndex = 10;
            this.lRadioID.Text = "Radio ID";
            // 
            // gbControl
            // 
            this.gbControl.Controls.Add(this.btnStart);
            this.gbControl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.gbControl.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbControl.Location = new System.Drawing.Point(12, 184);
            this.gbControl.Name = "gbControl";
            this.gbControl.Size = new System.Drawing.Size(252, 150);
            this.gbControl.TabIndex = 5;
            this.gbControl.TabStop = false;
            this.gbControl.Text = "Survey Control";
            // 
            // gbQuick
            // 
            this.gbQuick.Controls.Add(this.cbRadio);
            this.gbQuick.Controls.Add(this.lRadioID);
            this.gbQuick.Controls.Add(this.btnSample);
            this.gbQuick.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.gbQuick.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbQuick.Location = new System.Drawing.Point(12, 343);
            this.gbQuick.Name = "gbQuick";
            this.gbQuick.Size = new System.Drawing.Size(252, 115);
            this.gbQuick.TabIndex = 5;
            this.gbQuick.TabStop = false;
            this.gbQuick.Text = "Quick Survey";
            // 
            // cbRadio
            // 
            this.cbRadio.FormattingEnabled = true;
            this.cbRadio.Location = new System.Drawing.Point(21, 53);
            this.cbRadio.MaxDropDownItems = 20;
            this.cbRadio.MaxLength = 8;
            this.cbRadio.Name = "cbRadio";
            this.cbRadio.Size = new System.Drawing.Size(49, 23);
            this.cbRadio.TabIndex = 11;
            this.cbRadio.SelectedIndexChanged += new System.EventHandler(this.cbRadioItemSelected);
            this.cbRadio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbRadio_KeyPressed);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnClear.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnClear.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnClear.ChangeColorCustomEnabledChanged = false;
            this.btnClear.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnClear.ChangeTextCustomEnabledChanged = false;
            this.btnClear.CustomStateEnabled = false;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnClear.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnClear.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnClear.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(319, 525);
            this.btnClear.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnClear.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(40, 40);
            this.btnClear.TabIndex = 8;
            this.btnClear.TextCustomDisabled = null;
            this.btnClear.TextCustomEnabled = null;
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnExport.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnExport.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnExport.ChangeColorCustomEnabledChanged = false;
            this.btnExport.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnExport.ChangeTextCustomEnabledChanged = false;
            this.btnExport.CustomStateEnabled = false;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnExport.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnExport.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnExport.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnExport.Image = global::SsInboundUI.Properties.Resources.button_icon_export;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(273, 525);
            this.btnExport.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnExport.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(40, 40);
            this.btnExport.TabIndex = 7;
            this.btnExport.TextCustomDisabled = null;
            this.btnExport.TextCustomEnabled = null;
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnSample
            // 
            this.btnSample.BackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnSample.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnSample.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnSample.ChangeColorCustomEnabledChanged = false;
            this.btnSample.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnSample.ChangeTextCustomEnabledChanged = false;
            this.btnSample.CustomStateEnabled = false;
            this.btnSample.FlatAppearance.BorderSize = 0;
            this.btnSample.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnSample.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnSample.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSample.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.btnSample.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnSample.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnSample.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnSample.Image = ((System.Drawing.Image)(resources.GetObject("btnSample.Image")));
            this.btnSample.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSample.Location = new System.Drawing.Point(76, 33);
            this.btnSample.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnSample.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnSample.Name = "btnSample";
            this.btnSample.Size = new System.Drawing.Size(159, 60);
            this.btnSample.TabIndex = 4;
            this.btnSample.Text = "          SAMPLE RSSI";
            this.btnSample.TextCustomDisabled = null;
            this.btnSample.TextCustomEnabled = null;
            this.btnSample.UseVisualStyleBackColor = false;
            this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnStart.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnStart.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnStart.ChangeColorCustomEnabledChanged = false;
            this.btnStart.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnStart.ChangeTextCustomEnabledChanged = false;
            this.btnStart.CustomStateEnabled = true;
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold);
            this.btnStart.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnStart.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnStart.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnStart.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStart.Location = new System.Drawing.Point(23, 29);
            this.btnStart.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnStart.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(210, 100);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "                                 START\n     ";
            this.btnStart.TextCustomDisabled = null;
            this.btnStart.TextCustomEnabled = null;
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnSettings.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnSettings.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnSettings.ChangeColorCustomEnabledChanged = false;
            this.btnSettings.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnSettings.ChangeTextCustomEnabledChanged = false;
            this.btnSettings.CustomStateEnabled = true;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnSettings.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnSettings.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSettings.Location = new System.Drawing.Point(23, 20);
            this.btnSettings.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnSettings.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(210, 40);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.Text = "SETTINGS";
            this.btnSettings.TextCustomDisabled = null;
            this.btnSettings.TextCustomEnabled = null;
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnBack.BackColorCustomDisabled = System.Drawing.Color.FromArgb(169, 185, 196);
            this.btnBack.BackColorCustomEnabled = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnBack.ChangeColorCustomEnabledChanged = false;
            this.btnBack.ChangeForeGroundTextColorEnabledChanged = false;
            this.btnBack.ChangeTextCustomEnabledChanged = false;
            this.btnBack.CustomStateEnabled = true;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.ForeGroundCustomDisabled = System.Drawing.Color.Empty;
            this.btnBack.ForeGroundCustomEnabled = System.Drawing.Color.Empty;
            this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
            this.btnBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBack.Location = new System.Drawing.Point(35, 525);
            this.btnBack.MouseDownBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnBack.MouseOverBackColorCustomEnabled = System.Drawing.Color.Empty;
            this.btnBack.Name = "btnBack";
            this.btnBack.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBack.Size = new System.Drawing.Size(126, 42);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "BACK";
            this.btnBack.TextCustomDisabled = null;
            this.btnBack.TextCustomEnabled = null;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // SsInboundMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(219, 219, 220);
            this.ClientSize = new System.Drawing.Size(1062, 573);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.gbList);
            this.Controls.Add(this.gbQuick);
            this.Controls.Add(this.gbControl);
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.gbLogo);
            this.Controls.Add(this.pbBar);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SsInboundMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GARLEVIK Site Survey";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SsInboundMainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.gbLogo.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.gbList.ResumeLayout(false);
            this.gbControl.ResumeLayout(false);
            this.gbQuick.ResumeLayout(false);
            this.gbQuick.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbBar;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.GroupBox gbLogo;
        private System.Windows.Forms.GroupBox gbSettings;
        private volatile CustomControls.SiteSurveyButton btnSettings;
        private volatile CustomControls.SiteSurveyButton btnStart;
        private System.Windows.Forms.GroupBox gbList;
        private CustomControls.SiteSurveyButton btnBack;
        private CustomControls.SiteSurveyButton btnExport;
        private CustomControls.SiteSurveyButton btnClear;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.ListView lvHistory;
        private System.Windows.Forms.ColumnHeader ID_Radio;
        private System.Windows.Forms.ColumnHeader Time;
        private System.Windows.Forms.ColumnHeader Type;
        private System.Windows.Forms.ColumnHeader Lat;
        private System.Windows.Forms.ColumnHeader longitude;
        private System.Windows.Forms.ColumnHeader Altitude;
        private System.Windows.Forms.ColumnHeader GPS;
        private System.Windows.Forms.ColumnHeader RSSI;
        private CustomControls.SiteSurveyButton btnSample;
        private System.Windows.Forms.Label lRadioID;
        private System.Windows.Forms.GroupBox gbControl;
        private System.Windows.Forms.GroupBox gbQuick;
        private System.Windows.Forms.ComboBox cbRadio;
    }
}
