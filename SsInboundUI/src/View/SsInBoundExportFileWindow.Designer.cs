namespace SsInboundUI.View
{
    partial class SsInBoundExportFileWindow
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
            this.lFolder = new System.Windows.Forms.Label();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lFileName = new System.Windows.Forms.Label();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.gbFormat = new System.Windows.Forms.GroupBox();
            this.rbKML = new System.Windows.Forms.RadioButton();
            this.rbGPX = new System.Windows.Forms.RadioButton();
            this.rbCSV = new System.Windows.Forms.RadioButton();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.gbFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // lFolder
            // 
            this.lFolder.AutoSize = true;
            this.lFolder.Location = new System.Drawing.Point(15, 20);
            this.lFolder.Name = "lFolder";
            this.lFolder.TabIndex = 0;
            this.lFolder.Text = "Folder Name";
            // 
            // tbFolder
            // 
            this.tbFolder.Location = new System.Drawing.Point(110, 17);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(270, 21);
            this.tbFolder.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(386, 15);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(40, 25);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lFileName
            // 
            this.lFileName.AutoSize = true;
            this.lFileName.Location = new System.Drawing.Point(15, 55);
            this.lFileName.Name = "lFileName";
            this.lFileName.TabIndex = 3;
            this.lFileName.Text = "File Name";
            // 
            // tbFileName
            // 
            this.tbFileName.Location = new System.Drawing.Point(110, 52);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new System.Drawing.Size(270, 21);
            this.tbFileName.TabIndex = 4;
            // 
            // gbFormat
            // 
            this.gbFormat.Controls.Add(this.rbKML);
            this.gbFormat.Controls.Add(this.rbGPX);
            this.gbFormat.Controls.Add(this.rbCSV);
            this.gbFormat.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.gbFormat.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gbFormat.Location = new System.Drawing.Point(15, 85);
            this.gbFormat.Name = "gbFormat";
            this.gbFormat.Size = new System.Drawing.Size(411, 55);
            this.gbFormat.TabIndex = 5;
            this.gbFormat.TabStop = false;
            this.gbFormat.Text = "File Format";
            // 
            // rbKML
            // 
            this.rbKML.AutoSize = true;
            this.rbKML.Checked = true;
            this.rbKML.Location = new System.Drawing.Point(20, 22);
            this.rbKML.Name = "rbKML";
            this.rbKML.TabIndex = 0;
            this.rbKML.TabStop = true;
            this.rbKML.Text = "KML";
            // 
            // rbGPX
            // 
            this.rbGPX.AutoSize = true;
            this.rbGPX.Location = new System.Drawing.Point(150, 22);
            this.rbGPX.Name = "rbGPX";
            this.rbGPX.TabIndex = 1;
            this.rbGPX.Text = "GPX";
            // 
            // rbCSV
            // 
            this.rbCSV.AutoSize = true;
            this.rbCSV.Location = new System.Drawing.Point(280, 22);
            this.rbCSV.Name = "rbCSV";
            this.rbCSV.TabIndex = 2;
            this.rbCSV.Text = "CSV";
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 152, 198);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnSave.ForeColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnSave.Location = new System.Drawing.Point(172, 155);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(124, 40);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            this.btnCancel.Location = new System.Drawing.Point(302, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 40);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // SsInBoundExportFileWindow
            // 
            this.AcceptButton = this.btnSave;
            this.BackColor = System.Drawing.Color.FromArgb(219, 219, 220);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(441, 210);
            this.Controls.Add(this.lFolder);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lFileName);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.gbFormat);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SsInBoundExportFileWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.gbFormat.ResumeLayout(false);
            this.gbFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lFolder;
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lFileName;
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.GroupBox gbFormat;
        private System.Windows.Forms.RadioButton rbKML;
        private System.Windows.Forms.RadioButton rbGPX;
        private System.Windows.Forms.RadioButton rbCSV;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
