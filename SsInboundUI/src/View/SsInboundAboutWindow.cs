using System;
using System.Windows.Forms;

namespace SsInboundUI.View
{
    /// <summary>
    /// Shows the application name, version, copyright and the licence text.
    /// </summary>
    public partial class SsInboundAboutWindow : Form
    {
        public SsInboundAboutWindow()
        {
            InitializeComponent();

            this.lblName.Text = Properties.Resources.APPLICATION_NAME;
            this.lblVersion.Text = SsInboundController.Properties.Resources.APPLICATION_VERSION;
            this.lblCopyright.Text = SsInboundController.Properties.Resources.APPLICATION_COPYRIGHT;
            this.tbDisclaimer.Text = SsInboundController.Constants.Disclaimer;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Closing here also covers a modeless Show, where the button's DialogResult alone
            // would not close the window.
            this.Close();
        }
    }
}
