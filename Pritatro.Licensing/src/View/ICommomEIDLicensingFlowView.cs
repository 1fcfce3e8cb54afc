namespace Pritatro.Licensing.View
{
    using Common;
    using Controller;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// The host's activation view for the common EID flow: the owner's name, email (twice) and
    /// country.
    /// </summary>
    public interface ICommomEIDLicensingFlowView
    {
        String UserName { get; }

        String Email { get; }

        String ConfirmationEmail { get; }

        RegionInfo SelectedRegion { get; }

        void SetController(ICommomEIDLicensingViewController controller);

        void BindCountryControl(List<RegionInfo> regionInfos);

        /// <summary>
        /// Runs the view until the user is done and returns the outcome of its Submit calls.
        /// </summary>
        LicenseStatus InitActivation();
    }
}
