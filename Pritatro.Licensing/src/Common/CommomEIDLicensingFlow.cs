namespace Pritatro.Licensing.Common
{
    using PELRAVEL;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Activation with the host's common EID: the owner's name, email and country travel as
    /// vendor data.
    /// </summary>
    public class CommomEIDLicensingFlow : HostApplicationLicensingFlow
    {
        public CommomEIDLicensingFlow(IHostApplication hostApplication)
            : base(hostApplication)
        {

        }

        public override LicenseStatus Activate()
        {
            // Runs before ActivationInfoByEID is copied into the request below, so this order must
            // stay.
            FetchActivationInfoByEID();
            HostApplicationOwner owner = HostApplication.HostAppOwner;
            DeviceRequest request = new DeviceRequest();
            request.deviceInfo = CurrentDeviceInfo;
            request.activationInfoList = ActivationInfoByEID;
            request.vendorDictionary = new Dictionary<String, String>();
            // Dictionary.Add throws on a repeated key; the three keys are distinct and the
            // dictionary is new on every call.
            request.vendorDictionary.Add("Name", owner.Name);
            request.vendorDictionary.Add("Email", owner.Email);
            request.vendorDictionary.Add("Country", owner.RegionInfo.Name);

            CurrentCommonClientLicensing.activateDevice(request, TEN_HOURS_IN_SECONDS);
            // A failed exchange and a device that is still not activated both give Inactivated;
            // IsActivated is only asked after the exchange succeeded.
            if (!IsCLLSuccessCommunitcation(true) || !IsActivated())
                return LicenseStatus.Inactivated;

            return LicenseStatus.Activated;
        }
    }
}
