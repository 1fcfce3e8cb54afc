using System;

namespace PELRAVEL
{
	/// <summary>
	/// Creating the native client, offline licence files, feature queries and entitlement lookup,
	/// each through the converter.
	/// </summary>
	public partial class CommonClientLicensingInterface
	{
		/// <summary>
		/// Creates the native client from the trusted storage path, server URLs and response
		/// timeout of configInfo.
		/// </summary>
		public unsafe CommonClientLicensingInterface(ConfigInfo configInfo)
		{
			cllConverter = new CLLConverter();
			this.configInfo = (CLL.i*)Module1.a((uint)sizeof(CLL.i));
			cllConverter.convertC(configInfo.trustedStoragePath, &this.configInfo->trustedStoragePath);
			cllConverter.convertC(configInfo.fnoServerURL, &this.configInfo->fnoServerURL);
			cllConverter.convertC(configInfo.fneServerURL, &this.configInfo->fneServerURL);
			this.configInfo->serverResponseTimeout = configInfo.serverResponseTimeout;
			this.commonClientLicensing = (CLL.h*)Module1.a((uint)sizeof(CLL.h));
			Module1.a(this.commonClientLicensing, this.configInfo);
		}

		/// <summary>
		/// Hands a licence response file to the client; Error() tells the outcome.
		/// </summary>
		public unsafe bool processOfflineResponse(string filePath)
		{
			return Module1.a(this.commonClientLicensing, convertC(filePath));
		}

		public unsafe QueryFeatureResponse queryFeaturesFromFNEServer(FeatureInfo featureInfo, bool fromServer)
		{
			CLL.b* fInfo = cllConverter.convertC(toFeatureInfoCount(featureInfo));
			CLL.m* response = Module1.a(this.commonClientLicensing, (CLL.j*)null, fInfo, fromServer);
			queryFeatureResp = cllConverter.convertCLR(response);
			return queryFeatureResp;
		}

		public unsafe QueryFeatureResponse queryFeaturesFromFile(string filePath, FeatureInfo featureInfo, bool fromServer)
		{
			CLL.b* fInfo = cllConverter.convertC(toFeatureInfoCount(featureInfo));
			CLL.m* response = Module1.a(this.commonClientLicensing, convertC(filePath), fInfo, fromServer);
			queryFeatureResp = cllConverter.convertCLR(response);
			return queryFeatureResp;
		}

		/// <summary>
		/// Looks up the entitlement with the given id and its line items.
		/// </summary>
		public unsafe GetEntitlementResponse getEntitlement(string entitlementId)
		{
			CLL.q* response = Module1.b(this.commonClientLicensing, convertC(entitlementId));
			getEntitlementResponse = cllConverter.convertCLR(response);
			return getEntitlementResponse;
		}

		private static FeatureInfoCount toFeatureInfoCount(FeatureInfo featureInfo)
		{
			FeatureInfoCount fInfoCount = new FeatureInfoCount();
			fInfoCount.featureName = featureInfo.featureName;
			fInfoCount.featureVersion = featureInfo.featureVersion;
			return fInfoCount;
		}

		/// <summary>
		/// Replaces the string member cStr with value.
		/// </summary>
		private unsafe CLL.j* convertC(string value)
		{
			if (this.cStr != null)
				Module1.a(this.cStr, 1u);
			this.cStr = (CLL.j*)Module1.a((uint)sizeof(CLL.j));
			cllConverter.convertC(value, this.cStr);
			return this.cStr;
		}
	}
}
