namespace Tests.Licensing
{
    using Pritatro.Licensing.Common;
    using Pritatro.Licensing.Controller;
    using Pritatro.Licensing.Model;
    using Pritatro.Licensing.Util;
    using Pritatro.Licensing.View;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Xunit;

    /// <summary>
    /// Each test uses its own TestHost, so logs and evaluation folders never carry over between
    /// tests.
    /// </summary>
    public class LicensingFlowTests
    {
        [Fact]
        public void IndividualEidActivationIsRefusedAndLogged()
        {
            using (TestHost host = new TestHost())
            {
                TestIndividualView view = new TestIndividualView { UserName = "Ann", EID = "EID-1" };
                using (IndividualEIDLicensingFlowController controller = new IndividualEIDLicensingFlowController(view, host))
                {
                    // The host's licensing server is not expected to answer, so activation must
                    // end Inactivated and log CLL_NO_LICENSE_AVAILABLE.
                    Assert.Equal(LicenseStatus.Inactivated, controller.Activate());
                    Assert.Same(controller, view.Controller);
                    // Activation copies the EID from the view into the host.
                    Assert.Equal("EID-1", host.EID);
                    Assert.Contains("CLL_NO_LICENSE_AVAILABLE", File.ReadAllText(host.LogFile));

                    view.LicenseFile = Path.GetTempFileName();
                    try
                    {
                        Assert.Equal(LicenseStatus.Inactivated, controller.Submit());
                    }
                    finally
                    {
                        File.Delete(view.LicenseFile);
                    }

                    view.EID = "";
                    view.LicenseFile = "";
                    // With both EID and license file empty, Submit throws instead of returning a
                    // status.
                    Exception ex = Assert.Throws<Exception>(() => controller.Submit());
                    Assert.Contains("EID could not be empty", ex.Message);
                }
            }
        }

        [Fact]
        public void CommonEidActivationBindsCountriesAndIsRefused()
        {
            using (TestHost host = new TestHost())
            {
                host.EID = "COMMON-1";
                TestCommonView view = new TestCommonView { UserName = "Ann", Email = "ann@example.com", ConfirmationEmail = "ann@example.com" };
                using (CommomEIDLicensingFlowController controller = new CommomEIDLicensingFlowController(view, host))
                {
                    controller.Activate();
                    Assert.Same(controller, view.Controller);
                    // Each region is bound once, with no duplicate names.
                    Assert.Equal(view.Regions.Count, view.Regions.Select(r => r.Name).Distinct().Count());
                    view.SelectedRegion = view.Regions.First(r => r.TwoLetterISORegionName == "US");

                    Assert.Equal(LicenseStatus.Inactivated, controller.Submit());
                    Assert.Equal("Ann", host.HostAppOwner.Name);
                    // Submit binds the view's name and the selected region object itself to the
                    // host owner.
                    Assert.Same(view.SelectedRegion, host.HostAppOwner.RegionInfo);

                    view.Email = "ann@";
                    Exception ex = Assert.Throws<Exception>(() => controller.Submit());
                    Assert.Contains("not well formed", ex.Message);
                }
            }
        }

        [Fact]
        public void ChecksAndEvaluationPeriodGrantNothing()
        {
            using (TestHost host = new TestHost())
            using (CommomEIDLicensingFlowController controller = new CommomEIDLicensingFlowController(new TestCommonView(), host))
            {
                DateTime expiration;
                Assert.False(controller.IsActivated());
                Assert.False(controller.IsAuthorized());
                // On a fresh host nothing is activated, authorised or in evaluation.
                Assert.False(controller.IsEvaluationPeriod(out expiration));
                controller.InitialiseEvaluationPeriod();
                // Initialising the evaluation period creates no file while the licensing client
                // refuses it.
                Assert.False(File.Exists(LicensingPaths.EvaluationPeriodFilePath));

                // An evaluation file that is present is still refused by the licensing client.
                File.WriteAllText(LicensingPaths.EvaluationPeriodFilePath, "not a trial");
                controller.InitialiseEvaluationPeriod();
                Assert.False(controller.IsEvaluationPeriod(out expiration));
            }
        }

        [Fact]
        public void ModelValidationRules()
        {
            using (TestHost host = new TestHost())
            {
                IndividualEIDLicensingFlowModel individual = new IndividualEIDLicensingFlowModel(host);
                Assert.False(individual.IsValid());
                // A license file is enough for the individual model to be valid, and the error
                // message is then empty, not null.
                host.LicenseFile = "response.bin";
                Assert.True(individual.IsValid());
                Assert.Equal(String.Empty, individual.ErrorMessage);
            }

            HostApplicationOwner owner = new HostApplicationOwner { Email = "" };
            CommomEIDLicensingFlowModel common = new CommomEIDLicensingFlowModel(owner) { ConfirmationEmail = "" };
            Assert.False(common.IsValid());
            // Every failed rule is reported, one per line and in this order, not just the first.
            Assert.Equal(new[] { "Name could not be empty", "Email or confirmation email could not be empty", "Email or confirmation email are not well formed", "Country field could not be empty" },
                common.ErrorMessage.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

            owner.Name = "Ann";
            owner.Email = "Ann.Example@Example.COM";
            // The confirmation email does not have to match the email. Case does not matter to the
            // format check.
            common.ConfirmationEmail = "other@example.org";
            owner.RegionInfo = new RegionInfo("US");
            Assert.True(common.IsValid());
            // A trailing dot after the domain fails the format check.
            common.ConfirmationEmail = "ann@example.com.";
            Assert.False(common.IsValid());
        }

        [Fact]
        public void ActivationInfoViewIsValidOnlyWithEidAndFingerPrintFormat()
        {
            using (TestHost host = new TestHost())
            using (ActivationInfoView view = new ActivationInfoView(host))
            {
                Assert.False(view.IsValid());
                host.EID = "EID-1";
                Assert.True(view.IsValid());
            }
            // The fingerprint is eight groups of four uppercase hex digits joined by dashes, e.g.
            // 0123-4567-89AB-CDEF-0123-4567-89AB-CDEF.
            Assert.Matches(new Regex("^[0-9A-F]{4}(-[0-9A-F]{4}){7}$"), FingerPrint.Value());
        }

        [Fact]
        public void LicensingLogAppendsBlocksWithInnerException()
        {
            using (TestHost host = new TestHost())
            {
                String path;
                // The log name is the application id plus ".log", so the path must come back as
                // the host's LogFile.
                LicensingLog.WriteLog(host.ApplicationID + ".log", new Exception("outer", new Exception("inner")), out path);
                LicensingLog.WriteLog(host.ApplicationID + ".log", new Exception("second"), out path);
                Assert.Equal(host.LogFile, path);
                String text = File.ReadAllText(path);
                Assert.Contains("Exception :outer", text);
                // The inner exception is written indented by one space under its outer one.
                Assert.Contains(" Exception :inner", text);
                Assert.Contains("Exception :second", text);
                // One block per WriteLog call: two calls give two lines that open with 18 dashes
                // and a space.
                Assert.Equal(2, Regex.Matches(text, "^-{18} ", RegexOptions.Multiline).Count);
            }
        }
    }
}
