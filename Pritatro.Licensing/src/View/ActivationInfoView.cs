/*
 * A borderless dialog that shows the machine fingerprint, the activation count and the expiration
 * date for a host application. IsValid fills the labels from the host and reports whether an EID
 * is set. Callers therefore run it before showing the dialog, which overwrites the label texts set
 * in InitializeComponent.
 */
namespace Pritatro.Licensing.View
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ActivationInfoView : Form
    {
        private IHostApplication _hostApplication;
        private IContainer components;
        private Button btnOK;
        private TableLayoutPanel tflMain;
        private Panel pnlContatiner2;
        private Panel pnlContainar1;
        private PictureBox pcbLock;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label1;
        private Label lblExpirationDate;
        private Label lblActivations;
        private Label lblDeviceID;

        public ActivationInfoView(IHostApplication hostApplication)
        {
            _hostApplication = hostApplication;
            InitializeComponent();
        }

        public Boolean IsValid()
        {
            Initialise();
            return !String.IsNullOrEmpty(_hostApplication.EID);
        }

        private void Initialise()
        {
            DeviceID = Util.FingerPrint.Value();
            // A missing expiration date shows as blank; otherwise the long date format of the
            // current culture is used.
            ExpirationDate = _hostApplication.ExpirationDate.HasValue ? _hostApplication.ExpirationDate.Value.ToLongDateString() : string.Empty;
            // The total is done plus remaining, each padded to two digits: 3 done and 7 remaining
            // show "03 of 10". Zero or negative remaining shows the fallback text instead.
            if (_hostApplication.ActionsRemaining > 0)
            {
                Activations = String.Format("{0:00} of {1:00}", _hostApplication.ActionsDone, (_hostApplication.ActionsDone + _hostApplication.ActionsRemaining));
            }
            else
            {
                Activations = "No more available";
            }
        }

        /// <summary>
        /// DeviceID, ExpirationDate and Activations only read and write label text, so setting them
        /// updates the form directly.
        /// </summary>
        private String DeviceID
        {
            get
            {
                return lblDeviceID.Text;
            }
            set
            {
                lblDeviceID.Text = value;
            }
        }

        private String ExpirationDate
        {
            get
            {
                return lblExpirationDate.Text;
            }
            set
            {
                lblExpirationDate.Text = value;
            }
        }

        private string Activations
        {
            get
            {
                return lblActivations.Text;
            }
            set
            {
                lblActivations.Text = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a two-row table that fills the 300 by 250 client area. A grey header with the
        /// logo and title sits above a details panel whose OK button closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivationInfoView));
            this.btnOK = new Button();
            this.tflMain = new TableLayoutPanel();
            this.pnlContatiner2 = new Panel();
            this.lblExpirationDate = new Label();
            this.lblActivations = new Label();
            this.lblDeviceID = new Label();
            this.label1 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.pnlContainar1 = new Panel();
            this.label2 = new Label();
            this.pcbLock = new PictureBox();
            this.tflMain.SuspendLayout();
            this.pnlContatiner2.SuspendLayout();
            this.pnlContainar1.SuspendLayout();
            ((ISupportInitialize)(this.pcbLock)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.FromArgb(53, 107, 140);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(110, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tflMain
            // 
            this.tflMain.BackColor = SystemColors.Control;
            this.tflMain.ColumnCount = 1;
            this.tflMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tflMain.Controls.Add(this.pnlContatiner2, 0, 1);
            this.tflMain.Controls.Add(this.pnlContainar1, 0, 0);
            this.tflMain.Dock = DockStyle.Fill;
            this.tflMain.Location = new Point(0, 0);
            this.tflMain.Name = "tflMain";
            this.tflMain.RowCount = 2;
            this.tflMain.RowStyles.Add(new RowStyle(SizeType.Percent, 24.4F));
            this.tflMain.RowStyles.Add(new RowStyle(SizeType.Percent, 75.6F));
            this.tflMain.Size = new Size(300, 250);
            this.tflMain.TabIndex = 1;
            // 
            // pnlContatiner2
            // 
            this.pnlContatiner2.BackColor = SystemColors.Control;
            this.pnlContatiner2.Controls.Add(this.lblExpirationDate);
            this.pnlContatiner2.Controls.Add(this.lblActivations);
            this.pnlContatiner2.Controls.Add(this.lblDeviceID);
            this.pnlContatiner2.Controls.Add(this.btnOK);
            this.pnlContatiner2.Controls.Add(this.label1);
            this.pnlContatiner2.Controls.Add(this.label4);
            this.pnlContatiner2.Controls.Add(this.label3);
            this.pnlContatiner2.Dock = DockStyle.Fill;
            this.pnlContatiner2.Location = new Point(3, 63);
            this.pnlContatiner2.Name = "pnlContatiner2";
            this.pnlContatiner2.Size = new Size(294, 184);
            this.pnlContatiner2.TabIndex = 2;
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.AutoSize = true;
            this.lblExpirationDate.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblExpirationDate.Location = new Point(73, 127);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new Size(149, 15);
            this.lblExpirationDate.TabIndex = 6;
            this.lblExpirationDate.Text = "Wednesday, May 16, 2001";
            // 
            // lblActivations
            // 
            this.lblActivations.AutoSize = true;
            this.lblActivations.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblActivations.Location = new Point(122, 81);
            this.lblActivations.Name = "lblActivations";
            this.lblActivations.Size = new Size(51, 15);
            this.lblActivations.TabIndex = 5;
            this.lblActivations.Text = "10 of 10";
            // 
            // lblDeviceID
            // 
            this.lblDeviceID.AutoSize = true;
            this.lblDeviceID.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceID.Location = new Point(18, 35);
            this.lblDeviceID.Name = "lblDeviceID";
            this.lblDeviceID.Size = new Size(259, 15);
            this.lblDeviceID.TabIndex = 4;
            this.lblDeviceID.Text = "1737D100-45D6-11E5-8AC7-FD2494AD370C";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(116, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Device ID ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(99, 104);
            this.label4.Name = "label4";
            this.label4.Size = new Size(96, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "Expiration Date ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(111, 58);
            this.label3.Name = "label3";
            this.label3.Size = new Size(73, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Activations ";
            // 
            // pnlContainar1
            // 
            this.pnlContainar1.BackColor = Color.FromArgb(153, 153, 153);
            this.pnlContainar1.Controls.Add(this.label2);
            this.pnlContainar1.Controls.Add(this.pcbLock);
            this.pnlContainar1.Dock = DockStyle.Fill;
            this.pnlContainar1.Location = new Point(3, 3);
            this.pnlContainar1.Name = "pnlContainar1";
            this.pnlContainar1.Size = new Size(294, 54);
            this.pnlContainar1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(77, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(189, 18);
            this.label2.TabIndex = 12;
            this.label2.Text = "PRITATRO ACTIVATION";
            // 
            // pcbLock
            // 
            this.pcbLock.BackgroundImage = Properties.Resources.logo;
            this.pcbLock.BackgroundImageLayout = ImageLayout.Center;
            this.pcbLock.ImageLocation = "";
            this.pcbLock.Location = new Point(0, 0);
            this.pcbLock.Name = "pcbLock";
            this.pcbLock.Size = new Size(56, 50);
            this.pcbLock.TabIndex = 11;
            this.pcbLock.TabStop = false;
            // 
            // ActivationInfoView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.AppWorkspace;
            this.ClientSize = new Size(300, 250);
            this.Controls.Add(this.tflMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationInfoView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.tflMain.ResumeLayout(false);
            this.pnlContatiner2.ResumeLayout(false);
            this.pnlContatiner2.PerformLayout();
            this.pnlContainar1.ResumeLayout(false);
            this.pnlContainar1.PerformLayout();
            ((ISupportInitialize)(this.pcbLock)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
