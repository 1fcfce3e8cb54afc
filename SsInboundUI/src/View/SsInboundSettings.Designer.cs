namespace SsInboundUI.View
{
    partial class SsInboundSettings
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SsInboundSettings));
            this.gbGeneralSettings = new System.Windows.Forms.GroupBox();
            this.tbCAIID = new System.Windows.Forms.TextBox();
            this.lbCAIID = new System.Windows.Forms.Label();
            this.tbMNISPort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbBindPort = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.GPSPanel = new System.Windows.Forms.Panel();
            this.rbNSEW = new System.Windows.Forms.RadioButton();
            this.rbSignal = new System.Windows.Forms.RadioButton();
            this.MeasurementSystemPanel = new System.Windows.Forms.Panel();
            this.rbEnglish = new System.Windows.Forms.RadioButton();
            this.rbMetric = new System.Windows.Forms.RadioButton();
            this.cbProcWithoutGPS = new System.Windows.Forms.CheckBox();
            this.lS2 = new System.Windows.Forms.Label();
            this.nudRSSIEveryS = new System.Windows.Forms.NumericUpDown();
            this.lS1 = new System.Windows.Forms.Label();
            this.nudRSSIDuringS = new System.Windows.Forms.NumericUpDown();
            this.lM2 = new System.Windows.Forms.Label();
            this.nudRSSIEveryM = new System.Windows.Forms.NumericUpDown();
            this.lM1 = new System.Windows.Forms.Label();
            this.nudRSSIDuringM = new System.Windows.Forms.NumericUpDown();
            this.lH2 = new System.Windows.Forms.Label();
            this.lH1 = new System.Windows.Forms.Label();
            this.nudRSSIEveryH = new System.Windows.Forms.NumericUpDown();
            this.nudRSSIDuringH = new System.Windows.Forms.NumericUpDown();
            this.gbRadioRange = new System.Windows.Forms.GroupBox();
            this.lvRadio = new System.Windows.Forms.ListView();
            this.rbInterval = new System.Windows.Forms.RadioButton();
            this.lRadioRange = new System.Windows.Forms.Label();
            this.btnIndividualSubtract = new System.Windows.Forms.Button();
            this.lTo4 = new System.Windows.Forms.Label();
            this.btnIndividualPlus = new System.Windows.Forms.Button();
            this.nudLastRadio = new System.Windows.Forms.NumericUpDown();
            this.tbIndividual = new System.Windows.Forms.TextBox();
            this.nudFirstRadio = new System.Windows.Forms.NumericUpDown();
            this.rbIndividual = new System.Windows.Forms.RadioButton();
            this.tbMnisIp = new System.Windows.Forms.TextBox();
            this.lRSSIEvery = new System.Windows.Forms.Label();
            this.lRSSIDuring = new System.Windows.Forms.Label();
            this.lGPS = new System.Windows.Forms.Label();
            this.lMeasureSystem = new System.Windows.Forms.Label();
            this.lMnisIP = new System.Windows.Forms.Label();
            this.gbRSSIStrength = new System.Windows.Forms.GroupBox();
            this.lMinor8 = new System.Windows.Forms.Label();
            this.lMinor7 = new System.Windows.Forms.Label();
            this.lMinor6 = new System.Windows.Forms.Label();
            this.lMinor5 = new System.Windows.Forms.Label();
            this.lMinor4 = new System.Windows.Forms.Label();
            this.lMinor3 = new System.Windows.Forms.Label();
            this.lMinor2 = new System.Windows.Forms.Label();
            this.btnColor4 = new System.Windows.Forms.Button();
            this.btnColor3 = new System.Windows.Forms.Button();
            this.btnColor2 = new System.Windows.Forms.Button();
            this.btnColor1 = new System.Windows.Forms.Button();
            this.btnColor0 = new System.Windows.Forms.Button();
            this.lLessThan = new System.Windows.Forms.Label();
            this.lMoreThan = new System.Windows.Forms.Label();
            this.tbRange3Begin = new System.Windows.Forms.TextBox();
            this.tbRange2Begin = new System.Windows.Forms.TextBox();
            this.lMinor1 = new System.Windows.Forms.Label();
            this.lBetween3 = new System.Windows.Forms.Label();
            this.lBetween2 = new System.Windows.Forms.Label();
            this.tbRange1Begin = new System.Windows.Forms.TextBox();
            this.lTo3 = new System.Windows.Forms.Label();
            this.lBetween1 = new System.Windows.Forms.Label();
            this.lTo2 = new System.Windows.Forms.Label();
            this.lTo1 = new System.Windows.Forms.Label();
            this.tbRange4 = new System.Windows.Forms.TextBox();
            this.tbRange3End = new System.Windows.Forms.TextBox();
            this.tbRange2End = new System.Windows.Forms.TextBox();
            this.tbRange1End = new System.Windows.Forms.TextBox();
            this.tbRange0 = new System.Windows.Forms.TextBox();
            this.lDBm5 = new System.Windows.Forms.Label();
            this.lDBm4 = new System.Windows.Forms.Label();
            this.lDBm2 = new System.Windows.Forms.Label();
            this.lDBm3 = new System.Windows.Forms.Label();
            this.lDBm1 = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.llRestoreDefaults = new System.Windows.Forms.LinkLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbGeneralSettings.SuspendLayout();
            this.GPSPanel.SuspendLayout();
            this.MeasurementSystemPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringH)).BeginInit();
            this.gbRadioRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastRadio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFirstRadio)).BeginInit();
            this.gbRSSIStrength.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gbGeneralSettings
            // 
            this.gbGeneralSettings.Controls.Add(this.tbCAIID);
            this.gbGeneralSettings.Controls.Add(this.lbCAIID);
            this.gbGeneralSettings.Controls.Add(this.tbMNISPort);
            this.gbGeneralSettings.Controls.Add(this.label1);
            this.gbGeneralSettings.Controls.Add(this.tbBindPort);
            this.gbGeneralSettings.Controls.Add(this.lbPort);
            this.gbGeneralSettings.Controls.Add(this.GPSPanel);
            this.gbGeneralSettings.Controls.Add(this.MeasurementSystemPanel);
            this.gbGeneralSettings.Controls.Add(this.cbProcWithoutGPS);
            this.gbGeneralSettings.Controls.Add(this.lS2);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIEveryS);
            this.gbGeneralSettings.Controls.Add(this.lS1);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIDuringS);
            this.gbGeneralSettings.Controls.Add(this.lM2);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIEveryM);
            this.gbGeneralSettings.Controls.Add(this.lM1);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIDuringM);
            this.gbGeneralSettings.Controls.Add(this.lH2);
            this.gbGeneralSettings.Controls.Add(this.lH1);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIEveryH);
            this.gbGeneralSettings.Controls.Add(this.nudRSSIDuringH);
            this.gbGeneralSettings.Controls.Add(this.gbRadioRange);
            this.gbGeneralSettings.Controls.Add(this.tbMnisIp);
            this.gbGeneralSettings.Controls.Add(this.lRSSIEvery);
            this.gbGeneralSettings.Controls.Add(this.lRSSIDuring);
            this.gbGeneralSettings.Controls.Add(this.lGPS);
            this.gbGeneralSettings.Controls.Add(this.lMeasureSystem);
            this.gbGeneralSettings.Controls.Add(this.lMnisIP);
            this.gbGeneralSettings.Location = new System.Drawing.Point(33, 14);
            this.gbGeneralSettings.Name = "gbGeneralSettings";
            this.gbGeneralSettings.Size = new System.Drawing.Size(484, 505);
            this.gbGeneralSettings.TabIndex = 0;
            this.gbGeneralSettings.TabStop = false;
            // 
            // tbCAIID
            // 
            this.tbCAIID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbCAIID.Location = new System.Drawing.Point(193, 75);
            this.tbCAIID.MaxLength = 5;
            this.tbCAIID.Name = "tbCAIID";
            this.tbCAIID.Size = new System.Drawing.Size(49, 21);
            this.tbCAIID.TabIndex = 3;
            this.tbCAIID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Numeric_KeyPressed);
            // 
            // lbCAIID
            // 
            this.lbCAIID.AutoSize = true;
            this.lbCAIID.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lbCAIID.Location = new System.Drawing.Point(32, 76);
            this.lbCAIID.Name = "lbCAIID";
            this.lbCAIID.Size = new System.Drawing.Size(77, 15);
            this.lbCAIID.TabIndex = 62;
            this.lbCAIID.Text = "CAI Network";
            // 
            // tbMNISPort
            // 
            this.tbMNISPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMNISPort.Location = new System.Drawing.Point(193, 47);
            this.tbMNISPort.MaxLength = 5;
            this.tbMNISPort.Name = "tbMNISPort";
            this.tbMNISPort.Size = new System.Drawing.Size(49, 21);
            this.tbMNISPort.TabIndex = 2;
            this.tbMNISPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Numeric_KeyPressed);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label1.Location = new System.Drawing.Point(32, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 15);
            this.label1.TabIndex = 60;
            this.label1.Text = "MNIS Port";
            // 
            // tbBindPort
            // 
            this.tbBindPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbBindPort.Location = new System.Drawing.Point(193, 103);
            this.tbBindPort.MaxLength = 5;
            this.tbBindPort.Name = "tbBindPort";
            this.tbBindPort.Size = new System.Drawing.Size(49, 21);
            this.tbBindPort.TabIndex = 4;
            this.tbBindPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Numeric_KeyPressed);
            // 
            // lbPort
            // 
            this.lbPort.AutoSize = true;
            this.lbPort.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lbPort.Location = new System.Drawing.Point(32, 104);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(151, 15);
            this.lbPort.TabIndex = 58;
            this.lbPort.Text = "Location Server UDP Port";
            // 
            // GPSPanel
            // 
            this.GPSPanel.Controls.Add(this.rbNSEW);
            this.GPSPanel.Controls.Add(this.rbSignal);
            this.GPSPanel.Location = new System.Drawing.Point(193, 167);
            this.GPSPanel.Name = "GPSPanel";
            this.GPSPanel.Size = new System.Drawing.Size(166, 34);
            this.GPSPanel.TabIndex = 6;
            // 
            // rbNSEW
            // 
            this.rbNSEW.AutoSize = true;
            this.rbNSEW.Location = new System.Drawing.Point(95, 7);
            this.rbNSEW.Name = "rbNSEW";
            this.rbNSEW.Size = new System.Drawing.Size(69, 19);
            this.rbNSEW.TabIndex = 6;
            this.rbNSEW.TabStop = true;
            this.rbNSEW.Text = "N/S E/W";
            this.rbNSEW.UseVisualStyleBackColor = true;
            // 
            // rbSignal
            // 
            this.rbSignal.AutoSize = true;
            this.rbSignal.Location = new System.Drawing.Point(5, 7);
            this.rbSignal.Name = "rbSignal";
            this.rbSignal.Size = new System.Drawing.Size(39, 19);
            this.rbSignal.TabIndex = 6;
            this.rbSignal.TabStop = true;
            this.rbSignal.Text = "+/-";
            this.rbSignal.UseVisualStyleBackColor = true;
            // 
            // MeasurementSystemPanel
            // 
            this.MeasurementSystemPanel.Controls.Add(this.rbEnglish);
            this.MeasurementSystemPanel.Controls.Add(this.rbMetric);
            this.MeasurementSystemPanel.Location = new System.Drawing.Point(193, 134);
            this.MeasurementSystemPanel.Name = "MeasurementSystemPanel";
            this.MeasurementSystemPanel.Size = new System.Drawing.Size(166, 33);
            this.MeasurementSystemPanel.TabIndex = 5;
            // 
            // rbEnglish
            // 
            this.rbEnglish.AutoSize = true;
            this.rbEnglish.Location = new System.Drawing.Point(95, 6);
            this.rbEnglish.Name = "rbEnglish";
            this.rbEnglish.Size = new System.Drawing.Size(41, 19);
            this.rbEnglish.TabIndex = 5;
            this.rbEnglish.TabStop = true;
            this.rbEnglish.Text = "US";
            this.rbEnglish.UseVisualStyleBackColor = true;
            // 
            // rbMetric
            // 
            this.rbMetric.AutoSize = true;
            this.rbMetric.Location = new System.Drawing.Point(5, 6);
            this.rbMetric.Name = "rbMetric";
            this.rbMetric.Size = new System.Drawing.Size(61, 19);
            this.rbMetric.TabIndex = 5;
            this.rbMetric.TabStop = true;
            this.rbMetric.Text = "Metric";
            this.rbMetric.UseVisualStyleBackColor = true;
            this.rbMetric.CheckedChanged += new System.EventHandler(this.MetricRadioButton_CheckedChanged);
            // 
            // cbProcWithoutGPS
            // 
            this.cbProcWithoutGPS.AutoSize = true;
            this.cbProcWithoutGPS.Font = new System.Drawing.Font("Arial", 9F);
            this.cbProcWithoutGPS.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cbProcWithoutGPS.Location = new System.Drawing.Point(31, 211);
            this.cbProcWithoutGPS.Name = "cbProcWithoutGPS";
            this.cbProcWithoutGPS.Size = new System.Drawing.Size(270, 19);
            this.cbProcWithoutGPS.TabIndex = 7;
            this.cbProcWithoutGPS.Text = "Show reports even in absence of GPS signal";
            this.cbProcWithoutGPS.UseVisualStyleBackColor = true;
            // 
            // lS2
            // 
            this.lS2.AutoSize = true;
            this.lS2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lS2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lS2.Location = new System.Drawing.Point(376, 474);
            this.lS2.Name = "lS2";
            this.lS2.Size = new System.Drawing.Size(14, 15);
            this.lS2.TabIndex = 52;
            this.lS2.Text = "s";
            // 
            // nudRSSIEveryS
            // 
            this.nudRSSIEveryS.Location = new System.Drawing.Point(338, 472);
            this.nudRSSIEveryS.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudRSSIEveryS.Name = "nudRSSIEveryS";
            this.nudRSSIEveryS.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIEveryS.TabIndex = 22;
            // 
            // lS1
            // 
            this.lS1.AutoSize = true;
            this.lS1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lS1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lS1.Location = new System.Drawing.Point(376, 436);
            this.lS1.Name = "lS1";
            this.lS1.Size = new System.Drawing.Size(14, 15);
            this.lS1.TabIndex = 50;
            this.lS1.Text = "s";
            // 
            // nudRSSIDuringS
            // 
            this.nudRSSIDuringS.Location = new System.Drawing.Point(338, 434);
            this.nudRSSIDuringS.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudRSSIDuringS.Name = "nudRSSIDuringS";
            this.nudRSSIDuringS.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIDuringS.TabIndex = 19;
            // 
            // lM2
            // 
            this.lM2.AutoSize = true;
            this.lM2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lM2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lM2.Location = new System.Drawing.Point(303, 474);
            this.lM2.Name = "lM2";
            this.lM2.Size = new System.Drawing.Size(18, 15);
            this.lM2.TabIndex = 48;
            this.lM2.Text = "m";
            // 
            // nudRSSIEveryM
            // 
            this.nudRSSIEveryM.Location = new System.Drawing.Point(265, 472);
            this.nudRSSIEveryM.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudRSSIEveryM.Name = "nudRSSIEveryM";
            this.nudRSSIEveryM.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIEveryM.TabIndex = 21;
            // 
            // lM1
            // 
            this.lM1.AutoSize = true;
            this.lM1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lM1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lM1.Location = new System.Drawing.Point(303, 436);
            this.lM1.Name = "lM1";
            this.lM1.Size = new System.Drawing.Size(18, 15);
            this.lM1.TabIndex = 46;
            this.lM1.Text = "m";
            // 
            // nudRSSIDuringM
            // 
            this.nudRSSIDuringM.Location = new System.Drawing.Point(265, 434);
            this.nudRSSIDuringM.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudRSSIDuringM.Name = "nudRSSIDuringM";
            this.nudRSSIDuringM.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIDuringM.TabIndex = 18;
            // 
            // lH2
            // 
            this.lH2.AutoSize = true;
            this.lH2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lH2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lH2.Location = new System.Drawing.Point(231, 474);
            this.lH2.Name = "lH2";
            this.lH2.Size = new System.Drawing.Size(14, 15);
            this.lH2.TabIndex = 45;
            this.lH2.Text = "h";
            // 
            // lH1
            // 
            this.lH1.AutoSize = true;
            this.lH1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lH1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lH1.Location = new System.Drawing.Point(231, 436);
            this.lH1.Name = "lH1";
            this.lH1.Size = new System.Drawing.Size(14, 15);
            this.lH1.TabIndex = 29;
            this.lH1.Text = "h";
            // 
            // nudRSSIEveryH
            // 
            this.nudRSSIEveryH.Location = new System.Drawing.Point(193, 472);
            this.nudRSSIEveryH.Name = "nudRSSIEveryH";
            this.nudRSSIEveryH.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIEveryH.TabIndex = 20;
            // 
            // nudRSSIDuringH
            // 
            this.nudRSSIDuringH.Location = new System.Drawing.Point(193, 434);
            this.nudRSSIDuringH.Name = "nudRSSIDuringH";
            this.nudRSSIDuringH.Size = new System.Drawing.Size(41, 21);
            this.nudRSSIDuringH.TabIndex = 17;
            // 
            // gbRadioRange
            // 
            this.gbRadioRange.Controls.Add(this.lvRadio);
            this.gbRadioRange.Controls.Add(this.rbInterval);
            this.gbRadioRange.Controls.Add(this.lRadioRange);
            this.gbRadioRange.Controls.Add(this.btnIndividualSubtract);
            this.gbRadioRange.Controls.Add(this.lTo4);
            this.gbRadioRange.Controls.Add(this.btnIndividualPlus);
            this.gbRadioRange.Controls.Add(this.nudLastRadio);
            this.gbRadioRange.Controls.Add(this.tbIndividual);
            this.gbRadioRange.Controls.Add(this.nudFirstRadio);
            this.gbRadioRange.Controls.Add(this.rbIndividual);
            this.gbRadioRange.Location = new System.Drawing.Point(25, 230);
            this.gbRadioRange.Name = "gbRadioRange";
            this.gbRadioRange.Size = new System.Drawing.Size(393, 181);
            this.gbRadioRange.TabIndex = 43;
            this.gbRadioRange.TabStop = false;
            // 
            // lvRadio
            // 
            this.lvRadio.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvRadio.Enabled = false;
            this.lvRadio.GridLines = true;
            this.lvRadio.Location = new System.Drawing.Point(240, 76);
            this.lvRadio.Name = "lvRadio";
            this.lvRadio.Size = new System.Drawing.Size(115, 99);
            this.lvRadio.TabIndex = 16;
            this.lvRadio.UseCompatibleStateImageBehavior = false;
            this.lvRadio.View = System.Windows.Forms.View.List;
            this.lvRadio.ItemActivate += new System.EventHandler(this.lvRadio_ItemActivate);
            this.lvRadio.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvRadio_ItemSelectionChanged);
            this.lvRadio.Leave += new System.EventHandler(this.btnIndividualSubtractDisable);
            // 
            // rbInterval
            // 
            this.rbInterval.AutoSize = true;
            this.rbInterval.Location = new System.Drawing.Point(88, 48);
            this.rbInterval.Name = "rbInterval";
            this.rbInterval.Size = new System.Drawing.Size(14, 13);
            this.rbInterval.TabIndex = 8;
            this.rbInterval.TabStop = true;
            this.rbInterval.UseVisualStyleBackColor = true;
            this.rbInterval.CheckedChanged += new System.EventHandler(this.IntervalRadioButton_CheckedChanged);
            // 
            // lRadioRange
            // 
            this.lRadioRange.AutoSize = true;
            this.lRadioRange.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lRadioRange.Location = new System.Drawing.Point(12, 21);
            this.lRadioRange.Name = "lRadioRange";
            this.lRadioRange.Size = new System.Drawing.Size(117, 15);
            this.lRadioRange.TabIndex = 3;
            this.lRadioRange.Text = "Select Radio Range";
            // 
            // btnIndividualSubtract
            // 
            this.btnIndividualSubtract.BackColor = System.Drawing.Color.FromArgb(146, 146, 146);
            this.btnIndividualSubtract.Enabled = false;
            this.btnIndividualSubtract.FlatAppearance.BorderSize = 0;
            this.btnIndividualSubtract.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(106, 106, 106);
            this.btnIndividualSubtract.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndividualSubtract.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnIndividualSubtract.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnIndividualSubtract.Location = new System.Drawing.Point(216, 109);
            this.btnIndividualSubtract.Name = "btnIndividualSubtract";
            this.btnIndividualSubtract.Size = new System.Drawing.Size(20, 27);
            this.btnIndividualSubtract.TabIndex = 14;
            this.btnIndividualSubtract.Text = "-";
            this.btnIndividualSubtract.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnIndividualSubtract.UseVisualStyleBackColor = false;
            this.btnIndividualSubtract.Click += new System.EventHandler(this.btnIndividualSubtract_Click);
            // 
            // lTo4
            // 
            this.lTo4.AutoSize = true;
            this.lTo4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTo4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lTo4.Location = new System.Drawing.Point(223, 52);
            this.lTo4.Name = "lTo4";
            this.lTo4.Size = new System.Drawing.Size(17, 15);
            this.lTo4.TabIndex = 29;
            this.lTo4.Text = "to";
            // 
            // btnIndividualPlus
            // 
            this.btnIndividualPlus.BackColor = System.Drawing.Color.FromArgb(146, 146, 146);
            this.btnIndividualPlus.Enabled = false;
            this.btnIndividualPlus.FlatAppearance.BorderSize = 0;
            this.btnIndividualPlus.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(106, 106, 106);
            this.btnIndividualPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndividualPlus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnIndividualPlus.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnIndividualPlus.Location = new System.Drawing.Point(216, 76);
            this.btnIndividualPlus.Name = "btnIndividualPlus";
            this.btnIndividualPlus.Size = new System.Drawing.Size(20, 27);
            this.btnIndividualPlus.TabIndex = 13;
            this.btnIndividualPlus.Text = "+";
            this.btnIndividualPlus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnIndividualPlus.UseVisualStyleBackColor = false;
            this.btnIndividualPlus.Click += new System.EventHandler(this.btnIndividualPlus_Click);
            // 
            // nudLastRadio
            // 
            this.nudLastRadio.Location = new System.Drawing.Point(240, 49);
            this.nudLastRadio.Maximum = new decimal(new int[] {
            16777215,
            0,
            0,
            0});
            this.nudLastRadio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLastRadio.Name = "nudLastRadio";
            this.nudLastRadio.Size = new System.Drawing.Size(115, 21);
            this.nudLastRadio.TabIndex = 10;
            this.nudLastRadio.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // tbIndividual
            // 
            this.tbIndividual.Enabled = false;
            this.tbIndividual.Location = new System.Drawing.Point(108, 76);
            this.tbIndividual.MaxLength = 8;
            this.tbIndividual.Name = "tbIndividual";
            this.tbIndividual.Size = new System.Drawing.Size(103, 21);
            this.tbIndividual.TabIndex = 12;
            this.tbIndividual.TextChanged += new System.EventHandler(this.tbIndividual_TextChange);
            this.tbIndividual.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Numeric_KeyPressed);
            // 
            // nudFirstRadio
            // 
            this.nudFirstRadio.Location = new System.Drawing.Point(108, 48);
            this.nudFirstRadio.Maximum = new decimal(new int[] {
            16777215,
            0,
            0,
            0});
            this.nudFirstRadio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFirstRadio.Name = "nudFirstRadio";
            this.nudFirstRadio.Size = new System.Drawing.Size(115, 21);
            this.nudFirstRadio.TabIndex = 9;
            this.nudFirstRadio.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rbIndividual
            // 
            this.rbIndividual.AutoSize = true;
            this.rbIndividual.Location = new System.Drawing.Point(88, 80);
            this.rbIndividual.Name = "rbIndividual";
            this.rbIndividual.Size = new System.Drawing.Size(14, 13);
            this.rbIndividual.TabIndex = 11;
            this.rbIndividual.TabStop = true;
            this.rbIndividual.UseVisualStyleBackColor = true;
            this.rbIndividual.CheckedChanged += new System.EventHandler(this.IndividualRadioButton_CheckedChanged);
            // 
            // tbMnisIp
            // 
            this.tbMnisIp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMnisIp.Location = new System.Drawing.Point(193, 14);
            this.tbMnisIp.MaxLength = 15;
            this.tbMnisIp.Name = "tbMnisIp";
            this.tbMnisIp.Size = new System.Drawing.Size(156, 21);
            this.tbMnisIp.TabIndex = 1;
            this.tbMnisIp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckKeyIpAddress);
            // 
            // lRSSIEvery
            // 
            this.lRSSIEvery.AutoSize = true;
            this.lRSSIEvery.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lRSSIEvery.Location = new System.Drawing.Point(32, 474);
            this.lRSSIEvery.Name = "lRSSIEvery";
            this.lRSSIEvery.Size = new System.Drawing.Size(116, 15);
            this.lRSSIEvery.TabIndex = 5;
            this.lRSSIEvery.Text = "Receive RSSI Every";
            // 
            // lRSSIDuring
            // 
            this.lRSSIDuring.AutoSize = true;
            this.lRSSIDuring.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lRSSIDuring.Location = new System.Drawing.Point(32, 436);
            this.lRSSIDuring.Name = "lRSSIDuring";
            this.lRSSIDuring.Size = new System.Drawing.Size(122, 15);
            this.lRSSIDuring.TabIndex = 4;
            this.lRSSIDuring.Text = "Receive RSSI During";
            // 
            // lGPS
            // 
            this.lGPS.AutoSize = true;
            this.lGPS.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lGPS.Location = new System.Drawing.Point(32, 178);
            this.lGPS.Name = "lGPS";
            this.lGPS.Size = new System.Drawing.Size(112, 15);
            this.lGPS.TabIndex = 2;
            this.lGPS.Text = "Latitude/Longitude";
            // 
            // lMeasureSystem
            // 
            this.lMeasureSystem.AutoSize = true;
            this.lMeasureSystem.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMeasureSystem.Location = new System.Drawing.Point(32, 145);
            this.lMeasureSystem.Name = "lMeasureSystem";
            this.lMeasureSystem.Size = new System.Drawing.Size(132, 15);
            this.lMeasureSystem.TabIndex = 1;
            this.lMeasureSystem.Text = "Measurement System";
            // 
            // lMnisIP
            // 
            this.lMnisIP.AutoSize = true;
            this.lMnisIP.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMnisIP.Location = new System.Drawing.Point(32, 20);
            this.lMnisIP.Name = "lMnisIP";
            this.lMnisIP.Size = new System.Drawing.Size(79, 15);
            this.lMnisIP.TabIndex = 0;
            this.lMnisIP.Text = "MNIS Host IP";
            // 
            // gbRSSIStrength
            // 
            this.gbRSSIStrength.Controls.Add(this.lMinor8);
            this.gbRSSIStrength.Controls.Add(this.lMinor7);
            this.gbRSSIStrength.Controls.Add(this.lMinor6);
            this.gbRSSIStrength.Controls.Add(this.lMinor5);
            this.gbRSSIStrength.Controls.Add(this.lMinor4);
            this.gbRSSIStrength.Controls.Add(this.lMinor3);
            this.gbRSSIStrength.Controls.Add(this.lMinor2);
            this.gbRSSIStrength.Controls.Add(this.btnColor4);
            this.gbRSSIStrength.Controls.Add(this.btnColor3);
            this.gbRSSIStrength.Controls.Add(this.btnColor2);
            this.gbRSSIStrength.Controls.Add(this.btnColor1);
            this.gbRSSIStrength.Controls.Add(this.btnColor0);
            this.gbRSSIStrength.Controls.Add(this.lLessThan);
            this.gbRSSIStrength.Controls.Add(this.lMoreThan);
            this.gbRSSIStrength.Controls.Add(this.tbRange3Begin);
            this.gbRSSIStrength.Controls.Add(this.tbRange2Begin);
            this.gbRSSIStrength.Controls.Add(this.lMinor1);
            this.gbRSSIStrength.Controls.Add(this.lBetween3);
            this.gbRSSIStrength.Controls.Add(this.lBetween2);
            this.gbRSSIStrength.Controls.Add(this.tbRange1Begin);
            this.gbRSSIStrength.Controls.Add(this.lTo3);
            this.gbRSSIStrength.Controls.Add(this.lBetween1);
            this.gbRSSIStrength.Controls.Add(this.lTo2);
            this.gbRSSIStrength.Controls.Add(this.lTo1);
            this.gbRSSIStrength.Controls.Add(this.tbRange4);
            this.gbRSSIStrength.Controls.Add(this.tbRange3End);
            this.gbRSSIStrength.Controls.Add(this.tbRange2End);
            this.gbRSSIStrength.Controls.Add(this.tbRange1End);
            this.gbRSSIStrength.Controls.Add(this.tbRange0);
            this.gbRSSIStrength.Controls.Add(this.lDBm5);
            this.gbRSSIStrength.Controls.Add(this.lDBm4);
            this.gbRSSIStrength.Controls.Add(this.lDBm2);
            this.gbRSSIStrength.Controls.Add(this.lDBm3);
            this.gbRSSIStrength.Controls.Add(this.lDBm1);
            this.gbRSSIStrength.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbRSSIStrength.Location = new System.Drawing.Point(562, 14);
            this.gbRSSIStrength.Name = "gbRSSIStrength";
            this.gbRSSIStrength.Size = new System.Drawing.Size(371, 228);
            this.gbRSSIStrength.TabIndex = 1;
            this.gbRSSIStrength.TabStop = false;
            this.gbRSSIStrength.Text = "RSSI Strength (dBm)";
            // 
            // lMinor8
            // 
            this.lMinor8.AutoSize = true;
            this.lMinor8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor8.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor8.Location = new System.Drawing.Point(179, 190);
            this.lMinor8.Name = "lMinor8";
            this.lMinor8.Size = new System.Drawing.Size(11, 15);
            this.lMinor8.TabIndex = 36;
            this.lMinor8.Text = "-";
            // 
            // lMinor7
            // 
            this.lMinor7.AutoSize = true;
            this.lMinor7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor7.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor7.Location = new System.Drawing.Point(176, 149);
            this.lMinor7.Name = "lMinor7";
            this.lMinor7.Size = new System.Drawing.Size(11, 15);
            this.lMinor7.TabIndex = 37;
            this.lMinor7.Text = "-";
            // 
            // lMinor6
            // 
            this.lMinor6.AutoSize = true;
            this.lMinor6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor6.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor6.Location = new System.Drawing.Point(94, 149);
            this.lMinor6.Name = "lMinor6";
            this.lMinor6.Size = new System.Drawing.Size(11, 15);
            this.lMinor6.TabIndex = 38;
            this.lMinor6.Text = "-";
            // 
            // lMinor5
            // 
            this.lMinor5.AutoSize = true;
            this.lMinor5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor5.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor5.Location = new System.Drawing.Point(179, 108);
            this.lMinor5.Name = "lMinor5";
            this.lMinor5.Size = new System.Drawing.Size(11, 15);
            this.lMinor5.TabIndex = 39;
            this.lMinor5.Text = "-";
            // 
            // lMinor4
            // 
            this.lMinor4.AutoSize = true;
            this.lMinor4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor4.Location = new System.Drawing.Point(94, 108);
            this.lMinor4.Name = "lMinor4";
            this.lMinor4.Size = new System.Drawing.Size(11, 15);
            this.lMinor4.TabIndex = 40;
            this.lMinor4.Text = "-";
            // 
            // lMinor3
            // 
            this.lMinor3.AutoSize = true;
            this.lMinor3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor3.Location = new System.Drawing.Point(179, 67);
            this.lMinor3.Name = "lMinor3";
            this.lMinor3.Size = new System.Drawing.Size(11, 15);
            this.lMinor3.TabIndex = 41;
            this.lMinor3.Text = "-";
            // 
            // lMinor2
            // 
            this.lMinor2.AutoSize = true;
            this.lMinor2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor2.Location = new System.Drawing.Point(94, 67);
            this.lMinor2.Name = "lMinor2";
            this.lMinor2.Size = new System.Drawing.Size(11, 15);
            this.lMinor2.TabIndex = 42;
            this.lMinor2.Text = "-";
            // 
            // btnColor4
            // 
            this.btnColor4.BackColor = System.Drawing.Color.Blue;
            this.btnColor4.FlatAppearance.BorderSize = 0;
            this.btnColor4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnColor4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnColor4.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnColor4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor4.Location = new System.Drawing.Point(314, 184);
            this.btnColor4.Name = "btnColor4";
            this.btnColor4.Size = new System.Drawing.Size(32, 22);
            this.btnColor4.TabIndex = 35;
            this.btnColor4.UseVisualStyleBackColor = false;
            this.btnColor4.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor3
            // 
            this.btnColor3.BackColor = System.Drawing.Color.Green;
            this.btnColor3.FlatAppearance.BorderSize = 0;
            this.btnColor3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnColor3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnColor3.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnColor3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor3.Location = new System.Drawing.Point(314, 143);
            this.btnColor3.Name = "btnColor3";
            this.btnColor3.Size = new System.Drawing.Size(32, 22);
            this.btnColor3.TabIndex = 33;
            this.btnColor3.UseVisualStyleBackColor = false;
            this.btnColor3.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor2
            // 
            this.btnColor2.BackColor = System.Drawing.Color.Yellow;
            this.btnColor2.FlatAppearance.BorderSize = 0;
            this.btnColor2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnColor2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnColor2.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnColor2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor2.Location = new System.Drawing.Point(314, 102);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(32, 22);
            this.btnColor2.TabIndex = 30;
            this.btnColor2.UseVisualStyleBackColor = false;
            this.btnColor2.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor1
            // 
            this.btnColor1.BackColor = System.Drawing.Color.Orange;
            this.btnColor1.FlatAppearance.BorderSize = 0;
            this.btnColor1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnColor1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnColor1.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnColor1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor1.Location = new System.Drawing.Point(314, 61);
            this.btnColor1.Name = "btnColor1";
            this.btnColor1.Size = new System.Drawing.Size(32, 22);
            this.btnColor1.TabIndex = 27;
            this.btnColor1.UseVisualStyleBackColor = false;
            this.btnColor1.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor0
            // 
            this.btnColor0.BackColor = System.Drawing.Color.Red;
            this.btnColor0.FlatAppearance.BorderSize = 0;
            this.btnColor0.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnColor0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor0.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnColor0.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnColor0.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor0.Location = new System.Drawing.Point(314, 20);
            this.btnColor0.Name = "btnColor0";
            this.btnColor0.Size = new System.Drawing.Size(32, 22);
            this.btnColor0.TabIndex = 24;
            this.btnColor0.UseVisualStyleBackColor = false;
            this.btnColor0.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lLessThan
            // 
            this.lLessThan.AutoSize = true;
            this.lLessThan.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lLessThan.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lLessThan.Location = new System.Drawing.Point(105, 26);
            this.lLessThan.Name = "lLessThan";
            this.lLessThan.Size = new System.Drawing.Size(62, 15);
            this.lLessThan.TabIndex = 9;
            this.lLessThan.Text = "Less than";
            // 
            // lMoreThan
            // 
            this.lMoreThan.AutoSize = true;
            this.lMoreThan.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMoreThan.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMoreThan.Location = new System.Drawing.Point(105, 190);
            this.lMoreThan.Name = "lMoreThan";
            this.lMoreThan.Size = new System.Drawing.Size(61, 15);
            this.lMoreThan.TabIndex = 10;
            this.lMoreThan.Text = "More than";
            // 
            // tbRange3Begin
            // 
            this.tbRange3Begin.Enabled = false;
            this.tbRange3Begin.Location = new System.Drawing.Point(108, 143);
            this.tbRange3Begin.Name = "tbRange3Begin";
            this.tbRange3Begin.Size = new System.Drawing.Size(32, 21);
            this.tbRange3Begin.TabIndex = 31;
            this.tbRange3Begin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // tbRange2Begin
            // 
            this.tbRange2Begin.Enabled = false;
            this.tbRange2Begin.Location = new System.Drawing.Point(108, 102);
            this.tbRange2Begin.Name = "tbRange2Begin";
            this.tbRange2Begin.Size = new System.Drawing.Size(32, 21);
            this.tbRange2Begin.TabIndex = 28;
            this.tbRange2Begin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // lMinor1
            // 
            this.lMinor1.AutoSize = true;
            this.lMinor1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMinor1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lMinor1.Location = new System.Drawing.Point(179, 26);
            this.lMinor1.Name = "lMinor1";
            this.lMinor1.Size = new System.Drawing.Size(11, 15);
            this.lMinor1.TabIndex = 33;
            this.lMinor1.Text = "-";
            // 
            // lBetween3
            // 
            this.lBetween3.AutoSize = true;
            this.lBetween3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBetween3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lBetween3.Location = new System.Drawing.Point(33, 149);
            this.lBetween3.Name = "lBetween3";
            this.lBetween3.Size = new System.Drawing.Size(55, 15);
            this.lBetween3.TabIndex = 7;
            this.lBetween3.Text = "Between";
            // 
            // lBetween2
            // 
            this.lBetween2.AutoSize = true;
            this.lBetween2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBetween2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lBetween2.Location = new System.Drawing.Point(33, 108);
            this.lBetween2.Name = "lBetween2";
            this.lBetween2.Size = new System.Drawing.Size(55, 15);
            this.lBetween2.TabIndex = 8;
            this.lBetween2.Text = "Between";
            // 
            // tbRange1Begin
            // 
            this.tbRange1Begin.Enabled = false;
            this.tbRange1Begin.Location = new System.Drawing.Point(108, 61);
            this.tbRange1Begin.Name = "tbRange1Begin";
            this.tbRange1Begin.Size = new System.Drawing.Size(32, 21);
            this.tbRange1Begin.TabIndex = 25;
            this.tbRange1Begin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // lTo3
            // 
            this.lTo3.AutoSize = true;
            this.lTo3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTo3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lTo3.Location = new System.Drawing.Point(156, 149);
            this.lTo3.Name = "lTo3";
            this.lTo3.Size = new System.Drawing.Size(18, 15);
            this.lTo3.TabIndex = 12;
            this.lTo3.Text = "to";
            // 
            // lBetween1
            // 
            this.lBetween1.AutoSize = true;
            this.lBetween1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBetween1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lBetween1.Location = new System.Drawing.Point(33, 67);
            this.lBetween1.Name = "lBetween1";
            this.lBetween1.Size = new System.Drawing.Size(55, 15);
            this.lBetween1.TabIndex = 6;
            this.lBetween1.Text = "Between";
            // 
            // lTo2
            // 
            this.lTo2.AutoSize = true;
            this.lTo2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTo2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lTo2.Location = new System.Drawing.Point(156, 108);
            this.lTo2.Name = "lTo2";
            this.lTo2.Size = new System.Drawing.Size(18, 15);
            this.lTo2.TabIndex = 10;
            this.lTo2.Text = "to";
            // 
            // lTo1
            // 
            this.lTo1.AutoSize = true;
            this.lTo1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTo1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lTo1.Location = new System.Drawing.Point(156, 67);
            this.lTo1.Name = "lTo1";
            this.lTo1.Size = new System.Drawing.Size(18, 15);
            this.lTo1.TabIndex = 11;
            this.lTo1.Text = "to";
            // 
            // tbRange4
            // 
            this.tbRange4.Enabled = false;
            this.tbRange4.Location = new System.Drawing.Point(193, 184);
            this.tbRange4.MaxLength = 3;
            this.tbRange4.Name = "tbRange4";
            this.tbRange4.Size = new System.Drawing.Size(32, 21);
            this.tbRange4.TabIndex = 34;
            this.tbRange4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // tbRange3End
            // 
            this.tbRange3End.Location = new System.Drawing.Point(193, 143);
            this.tbRange3End.MaxLength = 3;
            this.tbRange3End.Name = "tbRange3End";
            this.tbRange3End.Size = new System.Drawing.Size(32, 21);
            this.tbRange3End.TabIndex = 32;
            this.tbRange3End.TextChanged += new System.EventHandler(this.tbRange3End_TextChanged);
            this.tbRange3End.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // tbRange2End
            // 
            this.tbRange2End.Location = new System.Drawing.Point(193, 102);
            this.tbRange2End.MaxLength = 3;
            this.tbRange2End.Name = "tbRange2End";
            this.tbRange2End.Size = new System.Drawing.Size(32, 21);
            this.tbRange2End.TabIndex = 29;
            this.tbRange2End.TextChanged += new System.EventHandler(this.tbRange2End_TextChanged);
            this.tbRange2End.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // tbRange1End
            // 
            this.tbRange1End.Location = new System.Drawing.Point(193, 61);
            this.tbRange1End.MaxLength = 3;
            this.tbRange1End.Name = "tbRange1End";
            this.tbRange1End.Size = new System.Drawing.Size(32, 21);
            this.tbRange1End.TabIndex = 26;
            this.tbRange1End.TextChanged += new System.EventHandler(this.tbRange1End_TextChanged);
            this.tbRange1End.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // tbRange0
            // 
            this.tbRange0.Location = new System.Drawing.Point(193, 20);
            this.tbRange0.MaxLength = 3;
            this.tbRange0.Name = "tbRange0";
            this.tbRange0.Size = new System.Drawing.Size(32, 21);
            this.tbRange0.TabIndex = 23;
            this.tbRange0.TextChanged += new System.EventHandler(this.tbRange0_TextChanged);
            this.tbRange0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IgnoreInvalidKey);
            // 
            // lDBm5
            // 
            this.lDBm5.AutoSize = true;
            this.lDBm5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDBm5.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lDBm5.Location = new System.Drawing.Point(245, 190);
            this.lDBm5.Name = "lDBm5";
            this.lDBm5.Size = new System.Drawing.Size(33, 15);
            this.lDBm5.TabIndex = 13;
            this.lDBm5.Text = "dBm";
            // 
            // lDBm4
            // 
            this.lDBm4.AutoSize = true;
            this.lDBm4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDBm4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lDBm4.Location = new System.Drawing.Point(245, 149);
            this.lDBm4.Name = "lDBm4";
            this.lDBm4.Size = new System.Drawing.Size(33, 15);
            this.lDBm4.TabIndex = 15;
            this.lDBm4.Text = "dBm";
            // 
            // lDBm2
            // 
            this.lDBm2.AutoSize = true;
            this.lDBm2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDBm2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lDBm2.Location = new System.Drawing.Point(245, 67);
            this.lDBm2.Name = "lDBm2";
            this.lDBm2.Size = new System.Drawing.Size(33, 15);
            this.lDBm2.TabIndex = 16;
            this.lDBm2.Text = "dBm";
            // 
            // lDBm3
            // 
            this.lDBm3.AutoSize = true;
            this.lDBm3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDBm3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lDBm3.Location = new System.Drawing.Point(245, 108);
            this.lDBm3.Name = "lDBm3";
            this.lDBm3.Size = new System.Drawing.Size(33, 15);
            this.lDBm3.TabIndex = 14;
            this.lDBm3.Text = "dBm";
            // 
            // lDBm1
            // 
            this.lDBm1.AutoSize = true;
            this.lDBm1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDBm1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lDBm1.Location = new System.Drawing.Point(245, 26);
            this.lDBm1.Name = "lDBm1";
            this.lDBm1.Size = new System.Drawing.Size(33, 15);
            this.lDBm1.TabIndex = 17;
            this.lDBm1.Text = "dBm";
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            this.colorDialog.SolidColorOnly = true;
            // 
            // llRestoreDefaults
            // 
            this.llRestoreDefaults.AutoSize = true;
            this.llRestoreDefaults.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.llRestoreDefaults.LinkColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.llRestoreDefaults.Location = new System.Drawing.Point(814, 270);
            this.llRestoreDefaults.Name = "llRestoreDefaults";
            this.llRestoreDefaults.Size = new System.Drawing.Size(111, 14);
            this.llRestoreDefaults.TabIndex = 36;
            this.llRestoreDefaults.TabStop = true;
            this.llRestoreDefaults.Text = "RESTORE DEFAULTS";
            this.llRestoreDefaults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RestoreDefaultsLinkLabel_LinkClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(801, 497);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 40);
            this.btnCancel.TabIndex = 38;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(639, 497);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(124, 40);
            this.btnOK.TabIndex = 37;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnButtonOkClicked);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SsInboundSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(219, 219, 220);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(947, 563);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.llRestoreDefaults);
            this.Controls.Add(this.gbRSSIStrength);
            this.Controls.Add(this.gbGeneralSettings);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SsInboundSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SsInboundSettings_Load);
            this.gbGeneralSettings.ResumeLayout(false);
            this.gbGeneralSettings.PerformLayout();
            this.GPSPanel.ResumeLayout(false);
            this.GPSPanel.PerformLayout();
            this.MeasurementSystemPanel.ResumeLayout(false);
            this.MeasurementSystemPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIEveryH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRSSIDuringH)).EndInit();
            this.gbRadioRange.ResumeLayout(false);
            this.gbRadioRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastRadio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFirstRadio)).EndInit();
            this.gbRSSIStrength.ResumeLayout(false);
            this.gbRSSIStrength.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbGeneralSettings;
        private System.Windows.Forms.GroupBox gbRSSIStrength;
        private System.Windows.Forms.Label lTo3;
        private System.Windows.Forms.Label lMoreThan;
        private System.Windows.Forms.Label lLessThan;
        private System.Windows.Forms.Label lBetween2;
        private System.Windows.Forms.Label lBetween3;
        private System.Windows.Forms.Label lBetween1;
        private System.Windows.Forms.Label lRSSIEvery;
        private System.Windows.Forms.Label lRSSIDuring;
        private System.Windows.Forms.Label lRadioRange;
        private System.Windows.Forms.Label lGPS;
        private System.Windows.Forms.Label lMeasureSystem;
        private System.Windows.Forms.Label lMnisIP;
        private System.Windows.Forms.Label lDBm5;
        private System.Windows.Forms.Label lDBm4;
        private System.Windows.Forms.Label lDBm2;
        private System.Windows.Forms.Label lDBm3;
        private System.Windows.Forms.Label lDBm1;
        private System.Windows.Forms.Label lTo2;
        private System.Windows.Forms.Label lTo1;
        private System.Windows.Forms.TextBox tbRange3Begin;
        private System.Windows.Forms.TextBox tbRange2Begin;
        private System.Windows.Forms.TextBox tbRange1Begin;
        private System.Windows.Forms.TextBox tbRange4;
        private System.Windows.Forms.TextBox tbRange3End;
        private System.Windows.Forms.TextBox tbRange2End;
        private System.Windows.Forms.TextBox tbRange1End;
        private System.Windows.Forms.TextBox tbRange0;
        private System.Windows.Forms.LinkLabel llRestoreDefaults;
        private System.Windows.Forms.TextBox tbIndividual;
        private System.Windows.Forms.RadioButton rbIndividual;
        private System.Windows.Forms.NumericUpDown nudFirstRadio;
        private System.Windows.Forms.NumericUpDown nudLastRadio;
        private System.Windows.Forms.Label lTo4;
        private System.Windows.Forms.RadioButton rbInterval;
        private System.Windows.Forms.RadioButton rbSignal;
        private System.Windows.Forms.RadioButton rbNSEW;
        private System.Windows.Forms.RadioButton rbEnglish;
        private System.Windows.Forms.RadioButton rbMetric;
        private System.Windows.Forms.TextBox tbMnisIp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lS2;
        private System.Windows.Forms.NumericUpDown nudRSSIEveryS;
        private System.Windows.Forms.Label lS1;
        private System.Windows.Forms.NumericUpDown nudRSSIDuringS;
        private System.Windows.Forms.Label lM2;
        private System.Windows.Forms.NumericUpDown nudRSSIEveryM;
        private System.Windows.Forms.Label lM1;
        private System.Windows.Forms.NumericUpDown nudRSSIDuringM;
        private System.Windows.Forms.Label lH2;
        private System.Windows.Forms.Label lH1;
        private System.Windows.Forms.NumericUpDown nudRSSIEveryH;
        private System.Windows.Forms.NumericUpDown nudRSSIDuringH;
        private System.Windows.Forms.GroupBox gbRadioRange;
        private System.Windows.Forms.Button btnIndividualSubtract;
        private System.Windows.Forms.Button btnIndividualPlus;
        private System.Windows.Forms.Button btnColor4;
        private System.Windows.Forms.Button btnColor3;
        private System.Windows.Forms.Button btnColor2;
        private System.Windows.Forms.Button btnColor1;
        private System.Windows.Forms.Button btnColor0;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label lMinor8;
        private System.Windows.Forms.Label lMinor7;
        private System.Windows.Forms.Label lMinor6;
        private System.Windows.Forms.Label lMinor5;
        private System.Windows.Forms.Label lMinor4;
        private System.Windows.Forms.Label lMinor3;
        private System.Windows.Forms.Label lMinor2;
        private System.Windows.Forms.Label lMinor1;
        private System.Windows.Forms.Panel MeasurementSystemPanel;
        private System.Windows.Forms.Panel GPSPanel;
        private System.Windows.Forms.CheckBox cbProcWithoutGPS;
        private System.Windows.Forms.ListView lvRadio;
        private System.Windows.Forms.TextBox tbBindPort;
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.TextBox tbMNISPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbCAIID;
        private System.Windows.Forms.Label lbCAIID;
    }
}
