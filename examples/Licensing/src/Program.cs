namespace LicensingExample
{
    using Pritatro.Licensing.Common;
    using Pritatro.Licensing.Controller;
    using Pritatro.Licensing.Util;
    using Pritatro.Licensing.View;
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Plays the host application of the licensing library and runs each of its jobs against the
    /// licensing client, printing the results. The optional argument is how many seconds the
    /// activation info dialog stays open (default 1).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(String[] args)
        {
            ExampleHost host = new ExampleHost();

            Console.WriteLine("1. Individual EID activation");
            IndividualView individualView = new IndividualView(
                Tuple.Create("Ann Example", "", ""),
                Tuple.Create("Ann Example", "EID-0001-0002", ""),
                Tuple.Create("Ann Example", "", "activation-response.bin"));
            // The using block disposes the controller before the next flow starts.
            using (IndividualEIDLicensingFlowController controller = new IndividualEIDLicensingFlowController(individualView, host))
            {
                Console.WriteLine("  Activate returned {0}", controller.Activate());
            }

            Console.WriteLine("2. Common EID activation");
            // The second flow uses a common EID. Nulling LicenseFile makes HasLicenseFile false.
            host.EID = "COMMON-EID-0001";
            host.LicenseFile = null;
            // The first three entries each have one flaw: an empty name, a malformed or mismatched
            // email, or an unknown country. Only the last one is complete.
            CommonView commonView = new CommonView(
                Tuple.Create("", "ann@example.com", "ann@example.com", "US"),
                Tuple.Create("Ann Example", "ann@", "ann.example.com", "US"),
                Tuple.Create("Ann Example", "ann@example.com", "ann@example.com", "XX"),
                Tuple.Create("Ann Example", "ann@example.com", "ann@example.com", "US"));
            using (CommomEIDLicensingFlowController controller = new CommomEIDLicensingFlowController(commonView, host))
            {
                Console.WriteLine("  Activate returned {0}", controller.Activate());

                // The checks stay inside the using block so the controller is not yet disposed.
                Console.WriteLine("3. Licence checks");
                Console.WriteLine("  IsActivated: {0}", controller.IsActivated());
                Console.WriteLine("  IsAuthorized: {0}", controller.IsAuthorized());
                DateTime expirationDate;
                Console.WriteLine("  IsEvaluationPeriod: {0}", controller.IsEvaluationPeriod(out expirationDate));
                // IsEvaluationPeriod is called before and after this, so the output shows the
                // effect of initialising the evaluation period.
                controller.InitialiseEvaluationPeriod();
                Console.WriteLine("  after InitialiseEvaluationPeriod, IsEvaluationPeriod: {0}", controller.IsEvaluationPeriod(out expirationDate));
                Console.WriteLine("  evaluation file {0} exists: {1}", LicensingPaths.EvaluationPeriodFilePath, File.Exists(LicensingPaths.EvaluationPeriodFilePath));
            }

            Console.WriteLine("4. Activation info");
            // int.Parse throws on a non-numeric argument. For example, "2" gives 2000 ms. Zero or
            // less, or a value whose product with 1000 overflows, gives an Interval that Timer
            // rejects.
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 1;
            using (ActivationInfoView view = new ActivationInfoView(host))
            {
                Console.WriteLine("  IsValid (host has an EID): {0}", view.IsValid());
                Console.WriteLine("  device ID {0}, expiry '{1}', {2} done, {3} remaining", FingerPrint.Value(), host.ExpirationDate, host.ActionsDone, host.ActionsRemaining);
                // This is a Windows Forms timer, so Tick runs on the UI thread inside the
                // ShowDialog modal loop.
                Timer timer = new Timer { Interval = seconds * 1000 };
                // The timer is stopped before Close so the dialog is closed only once.
                timer.Tick += (sender, e) => { timer.Stop(); view.Close(); };
                // The countdown starts only once the dialog is visible.
                view.Shown += (sender, e) => timer.Start();
                view.ShowDialog();
                Console.WriteLine("  dialog shown and closed");
            }

            Console.WriteLine("5. Licensing log and paths");
            String logFile;
            // WriteLog hands back the path it wrote to, and that path is read further down.
            LicensingLog.WriteLog(host.ApplicationID + ".log", new InvalidOperationException("Example entry"), out logFile);
            Console.WriteLine("  log folder {0} exists: {1}", LicensingPaths.LogPath, Directory.Exists(LicensingPaths.LogPath));
            Console.WriteLine("  storage folder {0} exists: {1}", LicensingPaths.LocalStoragePath, Directory.Exists(LicensingPaths.LocalStoragePath));
            Console.WriteLine("  evaluation folder {0} exists: {1}", LicensingPaths.EvaluationPeriodPath, Directory.Exists(LicensingPaths.EvaluationPeriodPath));
            Console.WriteLine("  log {0}: {1} lines", logFile, File.ReadAllLines(logFile).Length);
        }

        /// <summary>
        /// Calls Submit as a view does and prints its outcome or the validation message.
        /// </summary>
        internal static LicenseStatus Submit(ILicensingViewController controller)
        {
            // Any exception counts as a refusal. Its message is flattened to one line and
            // Inactivated is returned, so the caller's loop goes on to the next entry.
            try
            {
                LicenseStatus status = controller.Submit();
                Console.WriteLine(status);
                return status;
            }
            catch (Exception ex)
            {
                Console.WriteLine("refused: {0}", ex.Message.Trim().Replace(Environment.NewLine, " / "));
                return LicenseStatus.Inactivated;
            }
        }
    }
}
