namespace Pritatro.Licensing.View
{
    using Common;
    using Controller;
    using System;

    /// <summary>
    /// The host's activation view for the individual EID flow: the user name, EID or licence
    /// file the user gives.
    /// </summary>
    public interface IIndividualEIDLicensingFlowView
    {
        String UserName { get; }

        String EID { get; }

        String LicenseFile { get; }

        void SetController(ILicensingViewController controller);

        /// <summary>
        /// Runs the view until the user is done and returns the outcome of its Submit calls.
        /// </summary>
        LicenseStatus InitActivation();
    }
}
