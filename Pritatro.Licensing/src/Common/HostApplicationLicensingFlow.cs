namespace Pritatro.Licensing.Common
{
    using PELRAVEL;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Util;

    /// <summary>
    /// What both licensing flows share: the host, the licensing client and the checks made
    /// through it. Every check asks the licensing client; a refused call fails the check and is
    /// written to the host's licensing log.
    /// </summary>
    public abstract class HostApplicationLicensingFlow : IDisposable
    {
        /// <summary>
        /// Borrow interval of an online activation.
        /// </summary>
        protected const Int32 TEN_HOURS_IN_SECONDS = 10 * 60 * 60;

        /// <summary>
        /// The licence held since IsAuthorized, released on Dispose.
        /// </summary>
        protected AcquireLicenseResponse acquireResponse;

        protected HostApplicationLicensingFlow(IHostApplication hostApplication)
        {
            HostApplication = hostApplication;
            CurrentCommonClientLicensing = new CommonClientLicensingInterface(hostApplication.ConfigInfo);
        }

        protected IHostApplication HostApplication { get; private set; }

        protected CommonClientLicensingInterface CurrentCommonClientLicensing { get; private set; }

        /// <summary>
        /// This machine as the licensing client identifies it.
        /// </summary>
        protected DeviceInfo CurrentDeviceInfo
        {
            get { return CurrentCommonClientLicensing.getDeviceInfo(); }
        }

        /// <summary>
        /// The activation ids of the host's EID, one activation each; set by
        /// FetchActivationInfoByEID.
        /// </summary>
        protected ICollection<ActivationInfo> ActivationInfoByEID { get; private set; }

        public abstract LicenseStatus Activate();

        /// <summary>
        /// Looks up the host's EID and keeps the activation id of each of its line items. A failed
        /// lookup leaves the list empty.
        /// </summary>
        protected void FetchActivationInfoByEID()
        {
            ActivationInfoByEID = new List<ActivationInfo>();
            GetEntitlementResponse response = CurrentCommonClientLicensing.getEntitlement(HostApplication.EID);
            if (!IsCLLSuccessCommunitcation(true))
                return;
            foreach (EntitlementResponse entitlement in response.entitlementResponseList)
                foreach (LineItem lineItem in entitlement.lineItemList)
                    ActivationInfoByEID.Add(new ActivationInfo(lineItem.activationId, 1));
        }

        /// <summary>
        /// True when the last call to the licensing client succeeded. Otherwise the client's error
        /// (and, for online calls, the licence server's) is written to the licensing log.
        /// </summary>
        protected Boolean IsCLLSuccessCommunitcation(Boolean online)
        {
            CllCode code = CurrentCommonClientLicensing.Error();
            if (code == CllCode.CLL_SUCCESS)
                return true;

            String message = String.Format("Licensing client error {0} (extended {1})", code, CurrentCommonClientLicensing.ExtendedCllError());
            if (online)
                message += String.Format(", licence server error {0}", CurrentCommonClientLicensing.ExtendedFlxError());
            String filePath;
            LicensingLog.WriteLog(HostApplication.ApplicationID + ".log", new Exception(message), out filePath);
            return false;
        }

        /// <summary>
        /// True when the licensing client serves the host's feature and it has not expired; the
        /// feature then takes its counts and expiration date.
        /// </summary>
        public virtual Boolean IsActivated()
        {
            HostApplicationFeature feature = HostApplication.Feature;
            QueryFeatureResponse response = CurrentCommonClientLicensing.queryFeaturesFromFNEServer(new FeatureInfo(feature.Name, feature.Version));
            if (!IsCLLSuccessCommunitcation(true) || response.featurePropertiesList.Count == 0)
                return false;

            FeatureProperties properties = response.featurePropertiesList.First();
            feature.Count = properties.featureInfoCount.featureCount;
            feature.ActionsRemaining = properties.featureInfoCount.featureAvailableCount;
            feature.ActionsDone = feature.Count - feature.ActionsRemaining;
            feature.ExpirationDate = properties.isPermanent ? (DateTime?)null : DateTime.Parse(properties.expirationDate, CultureInfo.InvariantCulture);
            feature.Status = (feature.ExpirationDate.HasValue && feature.ExpirationDate.Value < DateTime.Now) ? LicenseStatus.Expired : LicenseStatus.Activated;
            return feature.Status == LicenseStatus.Activated;
        }

        /// <summary>
        /// True when a licence for one use of the host's feature is acquired; it is held until
        /// Dispose.
        /// </summary>
        public virtual Boolean IsAuthorized()
        {
            FeatureInfoCount featureInfoCount = new FeatureInfoCount();
            featureInfoCount.featureName = HostApplication.Feature.Name;
            featureInfoCount.featureVersion = HostApplication.Feature.Version;
            featureInfoCount.featureCount = 1;
            AcquireLicenseResponse response = CurrentCommonClientLicensing.acquireLicense(featureInfoCount);
            if (!IsCLLSuccessCommunitcation(true))
                return false;
            acquireResponse = response;
            return true;
        }

        /// <summary>
        /// True while the trial licence in the host's evaluation file, as the licensing client
        /// reads it, has not expired; expirationDate is then its end, otherwise the current time.
        /// </summary>
        public virtual Boolean IsEvaluationPeriod(out DateTime expirationDate)
        {
            expirationDate = DateTime.Now;
            LicensingPaths.CreateEvaluationFilePath(HostApplication.ApplicationID);
            if (!File.Exists(LicensingPaths.EvaluationPeriodFilePath))
                return false;

            HostApplicationFeature feature = HostApplication.Feature;
            QueryFeatureResponse response = CurrentCommonClientLicensing.queryFeaturesFromFile(LicensingPaths.EvaluationPeriodFilePath, new FeatureInfo(feature.Name, feature.Version));
            if (!IsCLLSuccessCommunitcation(false) || response.featurePropertiesList.Count == 0)
                return false;

            FeatureProperties properties = response.featurePropertiesList.First();
            if (properties.isPermanent)
                return false;
            expirationDate = DateTime.Parse(properties.expirationDate, CultureInfo.InvariantCulture);
            return DateTime.Now < expirationDate;
        }

        /// <summary>
        /// Hands the host's evaluation file, when there is one, to the licensing client, which
        /// takes its trial licence into trusted storage. No evaluation file is made here.
        /// </summary>
        public virtual void InitialiseEvaluationPeriod()
        {
            LicensingPaths.CreateEvaluationFilePath(HostApplication.ApplicationID);
            if (!File.Exists(LicensingPaths.EvaluationPeriodFilePath))
                return;
            CurrentCommonClientLicensing.processOfflineResponse(LicensingPaths.EvaluationPeriodFilePath);
            IsCLLSuccessCommunitcation(false);
        }

        /// <summary>
        /// Releases the licence held since IsAuthorized and the licensing client.
        /// </summary>
        public virtual void Dispose()
        {
            if (acquireResponse != null)
                CurrentCommonClientLicensing.releaseLicense(acquireResponse);
            CurrentCommonClientLicensing.Dispose();
        }
    }
}
