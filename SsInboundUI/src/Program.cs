using System;
using System.Windows.Forms;
using SsInboundUI.View;

namespace SsInboundUI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SsInboundMainWindow mainWindow = new SsInboundMainWindow();
            // No screen opened this window, so Back (which hides it) ends the program; the
            // window's Back flag keeps its closing handler from calling Environment.Exit.
            mainWindow.VisibleChanged += (sender, e) =>
            {
                if (!mainWindow.Visible)
                {
                    Application.Exit();
                }
            };
            Application.Run(mainWindow);
        }
    }
}
