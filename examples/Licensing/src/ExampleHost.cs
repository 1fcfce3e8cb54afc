namespace LicensingExample
{
    using PELRAVEL;
    using Pritatro.Licensing.Common;
    using Pritatro.Licensing.Util;
    using System;

    /// <summary>
    /// The host application: its feature, owner, EID or licence file, and the licensing client's
    /// configuration (trusted storage in the licensing folder, licence servers on loopback).
    /// </summary>
    public class ExampleHost : IHostApplication
    {
        public ExampleHost()
        {
            ConfigInfo = new ConfigInfo();
            // The licensing client keeps trusted storage in the licensing folder, beside the log
            // and evaluation files.
            ConfigInfo.trustedStoragePath = LicensingPaths.LocalStoragePath;
            // Both licence servers are on loopback, so nothing leaves the machine.
            ConfigInfo.fnoServerURL = "http://127.0.0.1:8080/licensing";
            ConfigInfo.fneServerURL = "http://127.0.0.1:7070/request";
            Feature = new HostApplicationFeature { Name = "SiteSurvey", Version = "1.0", Count = 1 };
            HostAppOwner = new HostApplicationOwner();
        }

        public String ApplicationID { get { return "SiteSurveyExample"; } }

        public ConfigInfo ConfigInfo { get; private set; }

        public HostApplicationFeature Feature { get; private set; }

        public HostApplicationOwner HostAppOwner { get; private set; }

        public String EID { get; set; }

        public String LicenseFile { get; set; }

        /// <summary>
        /// A null or empty LicenseFile both count as having no licence file.
        /// </summary>
        public Boolean HasLicenseFile { get { return !String.IsNullOrEmpty(LicenseFile); } }

        /// <summary>
        /// These three read through to Feature on each call, so they show whatever is set on it at
        /// that moment.
        /// </summary>
        public DateTime? ExpirationDate { get { return Feature.ExpirationDate; } }

        public Int32 ActionsDone { get { return Feature.ActionsDone; } }

        public Int32 ActionsRemaining { get { return Feature.ActionsRemaining; } }
    }
}
