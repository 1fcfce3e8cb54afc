namespace Tests.Licensing
{
    using PELRAVEL;
    using Pritatro.Licensing.Common;
    using Pritatro.Licensing.Controller;
    using Pritatro.Licensing.Util;
    using Pritatro.Licensing.View;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Host and views as a host application hands them in; each test host has its own
    /// application id, so its log and evaluation folder are its own and removed on Dispose.
    /// </summary>
    internal class TestHost : IHostApplication, IDisposable
    {
        public TestHost()
        {
            // A fresh GUID per host keeps each host's log file and evaluation folder separate from
            // those of other hosts.
            ApplicationID = "LicensingTests" + Guid.NewGuid().ToString("N");
            // The tests expect activations through this loopback server address to come back
            // Inactivated.
            ConfigInfo = new ConfigInfo { trustedStoragePath = LicensingPaths.LocalStoragePath, fnoServerURL = "http://127.0.0.1:1/licensing" };
            Feature = new HostApplicationFeature { Name = "SiteSurvey", Version = "1.0" };
            HostAppOwner = new HostApplicationOwner();
        }

        public String ApplicationID { get; private set; }
        public ConfigInfo ConfigInfo { get; private set; }
        public HostApplicationFeature Feature { get; private set; }
        public HostApplicationOwner HostAppOwner { get; private set; }
        public String EID { get; set; }
        public String LicenseFile { get; set; }
        /// <summary>
        /// Null and empty both count as no license file.
        /// </summary>
        public Boolean HasLicenseFile { get { return !String.IsNullOrEmpty(LicenseFile); } }
        public DateTime? ExpirationDate { get; set; }
        public Int32 ActionsDone { get; set; }
        public Int32 ActionsRemaining { get; set; }

        public String LogFile { get { return LicensingPaths.LogPath + ApplicationID + ".log"; } }

        public void Dispose()
        {
            File.Delete(LogFile);
            // The evaluation folder is deleted only when its path carries this host's id, so a
            // folder of another host or application is never removed.
            if (LicensingPaths.EvaluationPeriodPath != null && LicensingPaths.EvaluationPeriodPath.Contains(ApplicationID) && Directory.Exists(LicensingPaths.EvaluationPeriodPath))
                Directory.Delete(LicensingPaths.EvaluationPeriodPath, true);
        }
    }

    internal class TestIndividualView : IIndividualEIDLicensingFlowView
    {
        public ILicensingViewController Controller;
        public String UserName { get; set; }
        public String EID { get; set; }
        public String LicenseFile { get; set; }
        public void SetController(ILicensingViewController controller) { Controller = controller; }
        /// <summary>
        /// Relies on SetController having been called first. Controller is null until then.
        /// </summary>
        public LicenseStatus InitActivation() { return Controller.Submit(); }
    }

    internal class TestCommonView : ICommomEIDLicensingFlowView
    {
        public ICommomEIDLicensingViewController Controller;
        public List<RegionInfo> Regions;
        public String UserName { get; set; }
        public String Email { get; set; }
        public String ConfirmationEmail { get; set; }
        public RegionInfo SelectedRegion { get; set; }
        public void SetController(ICommomEIDLicensingViewController controller) { Controller = controller; }
        public void BindCountryControl(List<RegionInfo> regionInfos) { Regions = regionInfos; }
        /// <summary>
        /// Activation through this view never succeeds.
        /// </summary>
        public LicenseStatus InitActivation() { return LicenseStatus.Inactivated; }
    }
}
