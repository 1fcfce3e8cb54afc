using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garlevik.Lrrp.Model;
using Garlevik.Mnis.Controller;
using MnisStandIn;
using SsInboundController.Controller;
using SsInboundController.ControllerSSIB;
using SsInboundController.Model;
using SsInboundUI.View;
using Xunit;

namespace Tests.Inbound
{
    /// <summary>
    /// The inbound survey through SsibController against the MNIS server stand-in, with radio A
    /// (127.10.11.5, with a fix) and radio B (127.10.11.6, without) on CAI network 127, and the
    /// program's windows driven through their handlers.
    /// </summary>
    [Collection("Lrrp")]
    public class InboundSurveyTests : IDisposable
    {
        private const int RadioA = 0x0A0B05;
        private const int RadioB = 0x0A0B06;
        private readonly StringWriter _log = new StringWriter();
        private readonly MnisServer _server;
        private readonly Options _savedOptions = Options.Instance;

        public InboundSurveyTests()
        {
            // Port 0 lets the system choose the port. Radio A answers with RSSI -85 and a fix
            // (latitude 59.5, longitude 10.25, altitude 23, confidence 68); radio B answers with
            // -101 and no fix.
            _server = new MnisServer(IPAddress.Loopback, 0, 127, Garlevik.Lrrp.Constants.LrrpPort, 200,
                new[] { RadioUnit.Parse(RadioA + ":-85:59.5,10.25,23,10,68"), RadioUnit.Parse(RadioB + ":-101") });
            // The server writes its log from its own threads while the tests read it, so the
            // writer is synchronized.
            _server.Log = TextWriter.Synchronized(_log);
            _server.Start();
            // This binds port 0 only to learn a free port for the location server, then releases
            // it.
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            var bindPort = (ushort)((IPEndPoint)udp.Client.LocalEndPoint).Port;
            udp.Close();
            Options.Instance = new Options
            {
                MnisIp = "127.0.0.1", MnisPort = (ushort)_server.Port, CaiId = 127, LocationServerPort = bindPort,
                IndividualListRadios = new ArrayList { RadioA, RadioB },
                ReceivingRssiDuringSeconds = 6, ReceivingRssiEverySeconds = 1
            };
        }

        public void Dispose()
        {
            // The controllers are singletons, so handlers attached by one test would otherwise
            // still fire in the next.
            SsibController.Instance.ClearEvents();
            // A main window takes the MNIS failure event over: hand it back to the controller.
            SsibMnisController.Instance.ClearEvents();
            // The private handler is re-attached by name, so renaming MNISServerFailedHandler
            // breaks this at run time.
            SsibMnisController.Instance.OnMNISServerFailed += (SsibMnisController.MNISServerFailed)Delegate.CreateDelegate(
                typeof(SsibMnisController.MNISServerFailed), SsibController.Instance, "MNISServerErrorHandler");
            SsibController.Instance.PerformMnisChanged();
            SsLrrpController.Instance.Disconnect();
            _server.Dispose();
            Options.Instance = _savedOptions;
        }

        /// <summary>
        /// Polls up to 200 times 50 ms (10 s), pumping the message loop so that work posted to a
        /// window can run. The last check is returned as is.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>
        /// Calls a private instance method of that name, or reads the private field of that name
        /// when no such method exists. The names must match the form's members exactly.
        /// </summary>
        private static object Member(object form, string name, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            MethodInfo method = form.GetType().GetMethod(name, flags);
            return method != null ? method.Invoke(form, args) : form.GetType().GetField(name, flags).GetValue(form);
        }

        [Fact]
        public void ImmediateRequestIsAnsweredThroughMnisRegistrationAndLrrp()
        {
            var reports = new BlockingCollection<LrrpReport>();
            SsibController.Instance.Connect("127.0.0.1");
            Assert.True(SsibMnisController.Instance.IsRegistered);
            Assert.Contains("LRRP port " + Options.Instance.LocationServerPort + " registration: accepted", _log.ToString());

            SsibController.Instance.SendImmediateRequest(RadioA.ToString(), (r, s) => reports.Add(r));

            LrrpReport report;
            Assert.True(reports.TryTake(out report, 10000), "no report");
            var immediate = Assert.IsType<LrrpImmediateReport>(report);
            Assert.Equal((uint)RadioA, immediate.RadioID);
            Assert.True(immediate.GPSPresence);
            Assert.Equal(59.5, immediate.Latitude, 5);
            Assert.Equal(10.25, immediate.Longitude, 5);
            Assert.Equal(23, immediate.Altitude, 3);
            Assert.Equal(68, immediate.LevelOfConfidence);
            Assert.Equal(-85, immediate.InboundRssi.DbmRssi, 3);
        }

        [Fact]
        public void TriggeredSurveyOfTwoRadiosIsStartedAndStoppedWithItsAnswers()
        {
            var reports = new BlockingCollection<LrrpReport>();
            var sent = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            SsibController.Instance.FinishToSendHappened += () => sent.Set();
            SsibController.Instance.OnTimeFinished += requester => finished.Set();
            SsibController.Instance.Connect("127.0.0.1");

            SsibController.Instance.ThreadSendTriggeredRequestToList((r, s) => reports.Add(r));

            Assert.True(sent.Wait(20000), "requests not sent");
            // Each radio must first reach Registered from its answer, and only after the survey
            // ends reach Deregistered.
            Assert.True(WaitFor(() => SsibController.Instance.RadioList.All(r => r.State == RadioController.StatesFSM.Registered)),
                "the answers to the triggered requests did not reach the radios");
            Assert.True(finished.Wait(30000), "survey did not end");
            Assert.True(WaitFor(() => SsibController.Instance.RadioList.All(r => r.State == RadioController.StatesFSM.Deregistered)),
                "the stop answers did not reach the radios");
            var triggered = reports.OfType<LrrpTriggeredReport>().ToList();
            Assert.Contains(triggered, r => r.RadioID == RadioA && r.GPSPresence && r.InboundRssi.DbmRssi == -85);
            Assert.Contains(triggered, r => r.RadioID == RadioB && !r.GPSPresence && r.InboundRssi.DbmRssi == -101);
        }

        [Fact]
        public void RegistrationRefusedAfterAFailedLinkIsAcceptedAfterDeregistration()
        {
            var failed = new ManualResetEventSlim();
            SsibMnisController.MNISServerFailed onFailed = () => failed.Set();
            SsibController.Instance.Connect("127.0.0.1");
            SsibMnisController.Instance.OnMNISServerFailed += onFailed;
            try
            {
                // Stopping the control link must raise the failure event and drop the
                // registration.
                _server.StopControlLink();
                Assert.True(failed.Wait(10000), "the failure was not reported");
                Assert.False(SsibMnisController.Instance.IsRegistered);

                _server.StartControlLink();
                SsibController.Instance.Connect("127.0.0.1");
            }
            finally
            {
                SsibMnisController.Instance.OnMNISServerFailed -= onFailed;
            }

            Assert.True(SsibMnisController.Instance.IsRegistered);
            string port = "LRRP port " + Options.Instance.LocationServerPort;
            string log = _log.ToString();
            // The log must show, in this order, a refused registration, an accepted deregistration
            // and then an accepted registration.
            int refused = log.IndexOf(port + " registration: refused");
            int deregistered = log.IndexOf(port + " deregistration: accepted", refused + 1);
            Assert.True(refused > 0 && deregistered > refused, log);
            Assert.True(log.IndexOf(port + " registration: accepted", deregistered) > deregistered, log);
        }

        [Fact]
        public void SettingsRefusedOnOkLeaveTheSurveyRadiosAsTheyWere()
        {
            SsibController.Instance.SetRadioList(Options.Instance.IndividualListRadios);
            SsInboundSettings settings = SsInboundSettings.Instance;
            // Defaults go in first so that every field other than those set below passes
            // validation.
            Member(settings, "RestoreDefaultsLinkLabel_LinkClicked", null, null);
            ((TextBox)Member(settings, "tbMnisIp")).Text = "127.0.0.1";
            ((NumericUpDown)Member(settings, "nudLastRadio")).Value = 3;
            // Every 0:10:00 is not shorter than During 0:10:00, so OK keeps the dialog open.
            ((NumericUpDown)Member(settings, "nudRSSIEveryM")).Value = 10;

            Member(settings, "OnButtonOkClicked", null, EventArgs.Empty);

            Assert.Equal(DialogResult.None, settings.DialogResult);
            Assert.Equal(new[] { RadioA, RadioB }, SsibController.Instance.RadioList.Select(r => r.ID));
        }

        [Fact]
        public void MainWindowListsATypedRadioOnceAndKeepsStartAfterTheSurvey()
        {
            using (var window = new SsInboundMainWindow())
            {
                // Reading Handle creates the window, so its controls and posted calls work without
                // showing it.
                Assert.NotEqual(IntPtr.Zero, window.Handle);
                var radio = (ComboBox)Member(window, "cbRadio");
                // The same radio is typed and sampled twice, and the combo box must still list it
                // once.
                for (int i = 0; i < 2; i++)
                {
                    radio.Text = RadioB.ToString();
                    Member(window, "btnSample_Click", null, EventArgs.Empty);
                    Assert.True(WaitFor(() => !SsibController.Instance.ImmediateRequest), "no answer");
                }
                Assert.Equal(new object[] { RadioB }, radio.Items.Cast<object>());

                // A countdown tick posted before the survey ended runs after the button is back
                // to Start.
                var start = (Control)Member(window, "btnStart");
                Member(window, "SetStopFunction");
                Member(window, "StartSurveyTimer");
                Member(window, "FinishTriggeredReporting", 2);
                string idle = start.Text;
                Member(window, "UpdateBtnStartStatus");
                Assert.Equal(idle, start.Text);
            }
        }

        [Fact]
        public void AFailureWithNoHandlerLeftStillReachesTheLinkListeners()
        {
            var failed = new ManualResetEventSlim();
            MnisController.MNISServerFailedHandler onFailed = () => failed.Set();
            SsibController.Instance.Connect("127.0.0.1");
            // As the window does when it opens, before it subscribes.
            SsibMnisController.Instance.ClearEvents();
            MnisController.Instance.MNISFailedHandler += onFailed;
            try
            {
                _server.StopControlLink();
                Assert.True(failed.Wait(10000), "the failure stopped at the inbound controller");
                Assert.False(SsibMnisController.Instance.IsConnected || SsibMnisController.Instance.IsRegistered);
            }
            finally
            {
                MnisController.Instance.MNISFailedHandler -= onFailed;
            }
        }
    }
}
