/*
 * Activates the host application through the licensing client held by the base class. It works
 * offline from a license file the host already carries, and online with a device request
 * otherwise. Either path returns Activated only when both the communication check and IsActivated
 * pass, and Inactivated in every other case.
 */
namespace Pritatro.Licensing.Common
{
    using Common;
    using PELRAVEL;
    using System;
    using System.Collections.Generic;
    using Util;
    using Resources = Properties.Resources;

    public class IndividualEIDLicensingFlow : HostApplicationLicensingFlow
    {
        public IndividualEIDLicensingFlow(IHostApplication hostApplication)
            : base(hostApplication)
        {

        }

        public override LicenseStatus Activate()
        {
            // Only the presence of a license file chooses the path; an EID set on the host is not
            // consulted here.
            if (HostApplication.HasLicenseFile)
                return OfflineActivation();

            return OnlineActivation();
        }

        private LicenseStatus OfflineActivation()
        {
            CurrentCommonClientLicensing.processOfflineResponse(HostApplication.LicenseFile);
            // The || short-circuits, so IsActivated is not called once the communication check
            // fails.
            if (!IsCLLSuccessCommunitcation(false) || !IsActivated())
                return LicenseStatus.Inactivated;

            return LicenseStatus.Activated;
        }

        private LicenseStatus OnlineActivation()
        {
            FetchActivationInfoByEID();
            DeviceRequest request = new DeviceRequest();
            request.deviceInfo = CurrentDeviceInfo;
            request.activationInfoList = ActivationInfoByEID;
            request.vendorDictionary = new Dictionary<String, String>();
            // IndividualEIDLicensingFlowController writes the view's user name into this same
            // host's owner before it calls Activate.
            request.vendorDictionary.Add("Name", HostApplication.HostAppOwner.Name);

            CurrentCommonClientLicensing.activateDevice(request, TEN_HOURS_IN_SECONDS);
            if (!IsCLLSuccessCommunitcation(true) || !IsActivated())
                return LicenseStatus.Inactivated;

            return LicenseStatus.Activated;
        }

        public override void Dispose()
        {
            if (acquireResponse != null)
                CurrentCommonClientLicensing.releaseLicense(acquireResponse);
        }
    }
}
