using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SsInboundController;
using SsInboundController.ControllerSSIB;
using SsInboundUI.Properties;

namespace SsInboundUI.View
{
    /// <summary>
    /// Lets the user pick a folder, a file name and a format, then writes the collected marks
    /// through SsibController. The history list only tells which radios a failed export concerns.
    /// </summary>
    public partial class SsInBoundExportFileWindow : Form
    {
        private ListView _history;

        public SsInBoundExportFileWindow(ListView history)
        {
            InitializeComponent();
            _history = history;
            tbFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = tbFolder.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The file name is optional: SaveOutput appends a timestamp and the extension to it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string folder = tbFolder.Text.Trim();
            if (folder.Length == 0)
            {
                MessageBox.Show(this, string.Format(Resources.ERROR_MSG_FIELD_REQUIRED, Resources.FIELD_FOLDERNAME),
                    Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            Constants.OUTPUT_FORMAT format = rbGPX.Checked ? Constants.OUTPUT_FORMAT.GPX
                : (rbCSV.Checked ? Constants.OUTPUT_FORMAT.CSV : Constants.OUTPUT_FORMAT.KML);
            string savedFile;
            try
            {
                SsibController.Instance.SetPathAttribute(format, folder, tbFileName.Text.Trim());
                savedFile = SsibController.Instance.SaveOutput();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Resources.ERROR_UNABLE_TO_CREATE_FILE_HISTORY, Path.Combine(folder, tbFileName.Text.Trim()), ex.Message),
                    Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (savedFile == null)
            {
                // Nothing was written: no marks at all, or (KML, GPX) none with a position.
                string radios = string.Join(", ", _history.Items.Cast<ListViewItem>().Select(item => item.Text).Distinct());
                MessageBox.Show(this, string.Format(_history.Items.Count == 0 ? Resources.MESSAGE_INFO_NO_FILE_SAVED_NO_SAMPLE
                    : Resources.MESSAGE_INFO_NO_FILE_SAVED_NO_GPS, format, radios),
                    Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show(this, string.Format(Resources.MESSAGE_INFO_FILE_SAVED, savedFile),
                Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
        }
    }
}
