namespace Pritatro.Licensing.Common
{
    using PELRAVEL;
    using System;

    /// <summary>
    /// The application that is licensed, as the host hands it to the licensing flows.
    /// </summary>
    public interface IHostApplication
    {
        /// <summary>
        /// Names the application's evaluation folder and licensing log.
        /// </summary>
        String ApplicationID { get; }

        /// <summary>
        /// Trusted storage path and licence server URLs of the licensing client.
        /// </summary>
        ConfigInfo ConfigInfo { get; }

        /// <summary>
        /// The licensed feature; the flows update it from the licensing client.
        /// </summary>
        HostApplicationFeature Feature { get; }

        HostApplicationOwner HostAppOwner { get; }

        String EID { get; set; }

        String LicenseFile { get; set; }

        Boolean HasLicenseFile { get; }

        DateTime? ExpirationDate { get; }

        Int32 ActionsDone { get; }

        Int32 ActionsRemaining { get; }
    }
}
