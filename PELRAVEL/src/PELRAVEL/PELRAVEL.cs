/*
 * Carries licensing requests and results between managed callers and a native licensing library.
 * The plain classes hold request and response data as public fields.
 * CommonClientLicensingInterface turns a managed request into a native structure through its
 * CLLConverter, passes it to a Module1 entry point together with its native commonClientLicensing
 * pointer, and turns the native result back into one of those classes. CLLConverter reads native
 * results at fixed byte offsets and keeps the latest converted object of each kind in a field.
 * Error codes are read back through the same native pointer, and Dispose hands the native pointers
 * to Module1 routines before disposing the converter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using msclr.interop;
using System.Runtime.CompilerServices;
using CLL;

namespace PELRAVEL
{
	public class ErrorInfo
	{
		public int errorCode;
		public string errorString;

		/// <summary>
		/// Copies the int the pointer refers to at construction time, so the pointer must be valid
		/// and non-null here, and later changes to that native int are not reflected in errorCode.
		/// </summary>
		public unsafe ErrorInfo(int * errorCode_, string errorString_)
		{
			errorCode = *errorCode_;
			errorString = errorString_;
		}

		/// <summary>
		/// A zero code with a null errorString is the state of an ErrorInfo built without native
		/// input.
		/// </summary>
		public ErrorInfo()
		{
			errorCode = 0;
		}
	};

	public class FeatureInfo
	{
		public string featureVersion;
		public string featureName;

		public FeatureInfo(string featureName_, string featureVersion_)
		{
			featureVersion = featureVersion_;
			featureName = featureName_;
		}
		public FeatureInfo()
		{
		}
	};

	public class ProductInfo
	{
		public string productName;
		public string productVersion;

		public ProductInfo(string productName_, string productVersion_)
		{
			productName = productName_;
			productVersion = productVersion_;
		}

		public ProductInfo()
		{
		}
	};

	/// <summary>
	/// Neither constructor sets productInfoList or dictionary; both stay null until a caller
	/// assigns them.
	/// </summary>
	public class LineItem
	{
		public string activationId;
		public string expirationDate;
		public bool isPermanent;
		public bool isTrustedType;
		public int availableCount;
		public int totalCount;
		public ICollection<ProductInfo> productInfoList;
		public IDictionary<string, string> dictionary;

		/// <summary>
		/// Both counts are read through their pointers once, here, so the pointers need only stay
		/// valid for this call and must not be null.
		/// </summary>
		public unsafe LineItem(string activationId_, string expirationDate_, bool isPermanent_, bool isTrustedType_, int* availableCount_, int* totalCount_)
		{
			activationId = activationId_;
			expirationDate = expirationDate_;
			isPermanent = isPermanent_;
			isTrustedType = isTrustedType_;
			availableCount = *availableCount_;
			totalCount = *totalCount_;
		}

		public LineItem()
		{
			isPermanent = false;
			isTrustedType = false;
			availableCount = 0;
			totalCount = 0;
		}
	};

	public class EntitlementResponse
	{
		public string entitlementId;
		public ICollection<LineItem> lineItemList;

		public EntitlementResponse(string entitlementId_, ICollection<LineItem> lineItemList_)
		{
			entitlementId = entitlementId_;
			lineItemList = lineItemList_;
		}

		public EntitlementResponse()
		{
		}
	};

	public class GetEntitlementResponse
	{
		public ICollection<EntitlementResponse> entitlementResponseList;

		public GetEntitlementResponse(ICollection<EntitlementResponse> entitlementResponseList_)
		{
			entitlementResponseList = entitlementResponseList_;
		}

		public GetEntitlementResponse()
		{
		}
	};


	/// <summary>
	/// The two populated constructors differ only in hostIDString, which the five-argument form
	/// leaves null.
	/// </summary>
	public class FeatureProperties
	{
		public string expirationDate;
		public bool isPermanent;
		public bool isUnlimited;
		public FeatureInfoCount featureInfoCount;
		public string vendorString;
		public string hostIDString;

		public FeatureProperties(string expirationDate_, FeatureInfoCount featureInfoCount_, string vendorString_, bool isPermanent_, bool isUnlimited_, string hostIDString_)
		{
			expirationDate = expirationDate_;
			isPermanent = isPermanent_;
			isUnlimited = isUnlimited_;
			featureInfoCount = featureInfoCount_;
			vendorString = vendorString_;
			hostIDString = hostIDString_;
		}

		public FeatureProperties(string expirationDate_, FeatureInfoCount featureInfoCount_, string vendorString_, bool isPermanent_, bool isUnlimited_)
		{
			expirationDate = expirationDate_;
			isPermanent = isPermanent_;
			isUnlimited = isUnlimited_;
			featureInfoCount = featureInfoCount_;
			vendorString = vendorString_;
		}
		public FeatureProperties()
		{
			isPermanent = false;
			isUnlimited = false;
		}
	};

	public class ProxyInfo
	{
		public string proxyServerURL;
		public string proxyPort;
		public string userName;
		public string password;
		public string authType;
		public bool proxyRequired;
		public bool authRequired;

		public ProxyInfo(string proxyServerURL_, string proxyPort_, string userName_, string password_, bool proxyRequired_, bool authRequired_, string authType_)
		{
			proxyServerURL = proxyServerURL_;
			proxyPort = proxyPort_;
			userName = userName_;
			password = password_;
			authType = authType_;
			proxyRequired = proxyRequired_;
			authRequired = authRequired_;
		}

		public ProxyInfo()
		{
			proxyRequired = false;
			authRequired = false;
		}
	};
	public class DeviceInfo
	{
		public string deviceId;
		public string deviceType;
		public string deviceAlias;

		public DeviceInfo(string deviceId_, string deviceType_, string deviceAlias_)
		{
			deviceId = deviceId_;
			deviceType = deviceType_;
			deviceAlias = deviceAlias_;
		}
		public DeviceInfo()
		{
		}
	};

	/// <summary>
	/// binaryResponseSize is stored apart from binaryResponse, so readers should not assume it
	/// equals binaryResponse.Length unless the code that fills both keeps them equal.
	/// </summary>
	public class DeviceCapabilityResponse
	{
	
		public DeviceInfo deviceInfo;
		public byte[] binaryResponse;
		public int binaryResponseSize;

		public DeviceCapabilityResponse()
		{
		}
	};

	/// <summary>
	/// No constructor sets batchResponsePath, so it stays null until assigned; the two populated
	/// constructors differ only in whether serverResponseTimeout is fixed at 60 or taken from the
	/// last argument.
	/// </summary>
	public class ConfigInfo
	{

		public int serverResponseTimeout;
		public string trustedStoragePath;
		public string fnoServerURL;
		public string fneServerURL;
		public ProxyInfo proxyInfo;
		public string batchResponsePath;
		public string configLogFilePath;
		public string fnoUserName;
		public string fnoPassword;
		public string dllFilePath;
		public string loggerOutputFilePath;

		public string sslCertFileName;
		public string sslClientCertFileName;
		public string sslPassphrase;
		public SSLTypeCode sslRequired;


		public ConfigInfo(string trustedStoragePath_, string fnoServerURL_, string fneServerURL_, ProxyInfo proxyInfo_, string configLogFilePath_, string fnoUserName_, string fnoPassword_, string dllFilePath_, string loggerOutputFilePath_, string sslCertFileName_, string sslClientCertFileName_, string sslPassphrase_ , SSLTypeCode sslRequired_)
		{
				serverResponseTimeout = 60;
				trustedStoragePath = trustedStoragePath_;
				fnoServerURL = fnoServerURL_;
				fneServerURL = fneServerURL_;
				proxyInfo = proxyInfo_;
				configLogFilePath = configLogFilePath_;
				fnoUserName = fnoUserName_;
				fnoPassword = fnoPassword_;
				dllFilePath = dllFilePath_;
				loggerOutputFilePath = loggerOutputFilePath_;
				sslCertFileName = sslCertFileName_;
				sslClientCertFileName = sslClientCertFileName_ ;
				sslPassphrase = sslPassphrase_;
				sslRequired = sslRequired_;
		}
		public ConfigInfo(string trustedStoragePath_, string fnoServerURL_, string fneServerURL_, ProxyInfo proxyInfo_, string configLogFilePath_, string fnoUserName_, string fnoPassword_, string dllFilePath_, string loggerOutputFilePath_, string sslCertFileName_, string sslClientCertFileName_, string sslPassphrase_, SSLTypeCode sslRequired_, int serverResponseTimeout_)
		{
				serverResponseTimeout = serverResponseTimeout_;
				trustedStoragePath = trustedStoragePath_;
				fnoServerURL = fnoServerURL_;
				fneServerURL = fneServerURL_;
				proxyInfo = proxyInfo_;
				configLogFilePath = configLogFilePath_;
				fnoUserName = fnoUserName_;
				fnoPassword = fnoPassword_;
				dllFilePath = dllFilePath_;
				loggerOutputFilePath = loggerOutputFilePath_;
				sslCertFileName = sslCertFileName_;
				sslClientCertFileName = sslClientCertFileName_ ;
				sslPassphrase = sslPassphrase_;
				sslRequired = sslRequired_;
		}
		public ConfigInfo()
		{
			serverResponseTimeout = 60; // Default server response time out
			// The populated constructors take the SSL mode from their caller instead of this
			// SSLTYPE_NONE default.
			sslRequired = SSLTypeCode.SSLTYPE_NONE;
		}
	};

	public class AcquireLicenseResponse
	{
		public string referenceId;
		public FeatureProperties featureProperties;

		public AcquireLicenseResponse(string referenceId_, FeatureProperties featureProperties_)
		{
			referenceId = referenceId_;
			featureProperties = featureProperties_;
		}

		public AcquireLicenseResponse()
		{
		}
	};

	public class ActivationInfo
	{
		public string activationId;
		public int activationCount;

		public ActivationInfo(string activationId_, int activationCount_)
		{
			activationId = activationId_;
			activationCount = activationCount_;
		}
		public ActivationInfo()
		{
			activationCount = 0;
		}
	};

	public class Entry
	{
		public string deviceId;
		public IDictionary<string, string> vendorDictionary;

		public Entry(string deviceId_, IDictionary<string, string> vendorDictionary_)
		{
			deviceId = deviceId_;
			vendorDictionary = vendorDictionary_;
		}
		public Entry()
		{
		}
	};

	public class DeviceRequest
	{
		public DeviceInfo deviceInfo;
		public ICollection<ActivationInfo> activationInfoList;
		public ICollection<FeatureInfoCount> featureInfoCountList;
		public IDictionary<string, string> vendorDictionary;

		public DeviceRequest(DeviceInfo deviceInfo_, ICollection<ActivationInfo> activationInfoList_, ICollection<FeatureInfoCount> featureInfoCountList_, IDictionary<string, string> vendorDictionary_)
		{
			deviceInfo = deviceInfo_;
			activationInfoList = activationInfoList_;
		  featureInfoCountList = featureInfoCountList_;
			vendorDictionary = vendorDictionary_;
		}
		public DeviceRequest()
		{
		}
	};


	public class DeviceResponse
	{
		public DeviceInfo deviceInfo;
		public IDictionary<string, string> dictionary;

		public DeviceResponse(DeviceInfo deviceInfo_)
		{
			deviceInfo = deviceInfo_;
		}
		public DeviceResponse()
		{
		}
	};

	public class StatusResponse
	{
		/// <summary>
		/// Declared as ValueType so it can hold any boxed value; convertCLR(CLL.c*) stores a boxed
		/// bool here, so callers read it back with a (bool) cast.
		/// </summary>
		public System.ValueType status;

		public StatusResponse(System.ValueType status_)
		{
			status = status_;
		}
		public StatusResponse()
		{
		} 
	};

	public class QueryFeatureResponse
	{
		public ICollection<FeatureProperties>  featurePropertiesList;
		public IDictionary<string, string> dictionary;

		/// <summary>
		/// Only featurePropertiesList is kept; dictionary stays null until assigned.
		/// </summary>
		public QueryFeatureResponse(DeviceInfo deviceInfo_, ICollection<FeatureProperties> featurePropertiesList_)
		{
			featurePropertiesList = featurePropertiesList_;
		}
		public QueryFeatureResponse()
		{
		}
	};

	public partial class CLLConverter : IDisposable
	{
		private unsafe CLL.d* device;
		private unsafe CLL.e* licenseResponse;
		private unsafe CLL.b * featureInfoCount;
		private unsafe CLL.g * deviceRequest;
		private unsafe CLL.a* deviceResponse;
		/// <summary>
		/// The convertCLR overloads in this class each replace one of these fields with a new
		/// object and return it, so the field names the latest result while objects returned
		/// earlier keep their own values.
		/// </summary>
		ConfigInfo configInfo;
		GetEntitlementResponse getEntitlementResponse;
		DeviceResponse deviceResp;
		QueryFeatureResponse queryFeatureResp;
		AcquireLicenseResponse acquireLicResp;
		StatusResponse statusResp;
		DeviceInfo devInfo;
		ErrorInfo errorInfo;
		FeatureInfoCount feaInfoCount;
		string s;
		DeviceCapabilityResponse devCapabilityResponse;

		/// <summary>
		/// Builds a FeatureInfoCount from a native block with a text field at offset 0, a second
		/// text field at offset 24, then 32-bit ints at 48, 52 and 56; offset 56 goes to
		/// featureOverageCount and 52 to featureAvailableCount, not in field order.
		/// </summary>
		public unsafe FeatureInfoCount convertCLR(CLL.b * fInfoCount)
		{
			feaInfoCount = new FeatureInfoCount();
			this.feaInfoCount.featureCount = *(int*)((byte*)fInfoCount + 48);
			this.feaInfoCount.featureOverageCount = *(int*)((byte*)fInfoCount + 56);
			this.feaInfoCount.featureAvailableCount = *(int*)((byte*)fInfoCount + 52);

			sbyte* chars;
			// The 32-bit value at byte 20 of each 24-byte text field decides where the characters
			// are: at 16 or more the field's first pointer-sized slot is read as their address,
			// below 16 they start in the field itself, so 15 reads in place and 16 follows the
			// pointer; new string(sbyte*) then reads up to the first zero byte.
			if (16u <= *(uint*)((byte*)fInfoCount + 20))
			{
				chars = *(sbyte**)fInfoCount;
			}
			else
			{
				chars = (sbyte*)fInfoCount;
			}
			this.feaInfoCount.featureName = new string(chars);

			std.ContainerHeader* pStr;
			// The second text field applies the same rule relative to its own start at offset 24.
			pStr = (std.ContainerHeader*)((byte*)fInfoCount + 24);
			if (16u <= *(uint*)((byte*)pStr + 20))
			{
				chars = *(sbyte**)pStr;
			}
			else
			{
				chars = (sbyte*)pStr;
			}
			this.feaInfoCount.featureVersion = new string(chars);
			return this.feaInfoCount;
		}

		public unsafe StatusResponse convertCLR(CLL.c * stResponse)
		{
			// Only the first byte is read; any nonzero value becomes true, and that bool is boxed
			// into StatusResponse.status.
			statusResp = new StatusResponse(*(byte*)stResponse != 0);
			return statusResp;
		}

		/// <summary>
		/// Reads three text fields at offsets 0, 24 and 48 into deviceId, deviceType and
		/// deviceAlias, each with the in-place or pointer rule used by the FeatureInfoCount
		/// overload.
		/// </summary>
		public unsafe DeviceInfo convertCLR(CLL.d * device)
		{
			devInfo = new DeviceInfo();
			sbyte* chars;

			if (16u <= *(uint*)((byte*)device + 20))
			{
				chars = *(sbyte**)device;
			}
			else
			{
				chars = (sbyte*)device;
			}
			devInfo.deviceId = new string(chars);
			std.ContainerHeader* pStr1;
			pStr1 = (std.ContainerHeader*)((byte*)device + 24);
			if (16u <= *(uint*)((byte*)pStr1 + 20))
			{
				chars = *(sbyte**)pStr1;
			}
			else
			{
				chars = (sbyte*)pStr1;
			}
			devInfo.deviceType = new string(chars);
			std.ContainerHeader* pStr2;
			pStr2 = (std.ContainerHeader*)((byte*)device + 48);
			if (16u <= *(uint*)((byte*)pStr2 + 20))
			{
				chars = *(sbyte**)pStr2;
			}
			else
			{
				chars = (sbyte*)pStr2;
			}
			devInfo.deviceAlias = new string(chars);
			return devInfo;
		}

		/// <summary>
		/// Reads a native license result with text at offsets 0 and 24, flag bytes at 48 and 49, an
		/// embedded feature-count block at 52, and text at 112 and 136; hostIDString is filled
		/// here, so the result matches what the six-argument FeatureProperties constructor would
		/// build.
		/// </summary>
		public unsafe AcquireLicenseResponse convertCLR(CLL.e * licenseResponse)
		{
			acquireLicResp = new AcquireLicenseResponse();
			sbyte* chars;

			if (16u <= *(uint*)((byte*)licenseResponse + 20))
			{
				chars = *(sbyte**)licenseResponse;
			}
			else
			{
				chars = (sbyte*)licenseResponse;
			}
			acquireLicResp.referenceId = new string(chars);

			acquireLicResp.featureProperties = new FeatureProperties();

			std.ContainerHeader* pStr3;
			pStr3 = (std.ContainerHeader*)((byte*)licenseResponse + 24);
			if (16u <= *(uint*)((byte*)pStr3 + 20))
			{
				chars = *(sbyte**)pStr3;
			}
			else
			{
				chars = (sbyte*)pStr3;
			}
			acquireLicResp.featureProperties.expirationDate = new string(chars);

			// Each flag is one byte, and any nonzero value counts as true.
			acquireLicResp.featureProperties.isPermanent = *((byte*)licenseResponse + 48) != 0;
			acquireLicResp.featureProperties.isUnlimited = *((byte*)licenseResponse + 49) != 0;
			// Reuses the FeatureInfoCount reader on the block at offset 52; that call also
			// replaces the converter's feaInfoCount field, and the same object is stored in
			// featureProperties.
			acquireLicResp.featureProperties.featureInfoCount = convertCLR((CLL.b*)((byte*)licenseResponse + 52));
			std.ContainerHeader* pStr4;
			pStr4 = (std.ContainerHeader*)((byte*)licenseResponse + 112);
			if (16u <= *(uint*)((byte*)pStr4 + 20))
			{
				chars = *(sbyte**)pStr4;
			}
			else
			{
				chars = (sbyte*)pStr4;
			}
			acquireLicResp.featureProperties.vendorString = new string(chars);
			std.ContainerHeader* pStr5;
			pStr5 = (std.ContainerHeader*)((byte*)licenseResponse + 136);
			if (16u <= *(uint*)((byte*)pStr5 + 20))
			{
				chars = *(sbyte**)pStr5;
			}
			else
			{
				chars = (sbyte*)pStr5;
			}
			acquireLicResp.featureProperties.hostIDString = new string(chars);
			return acquireLicResp;
		}


		/// <summary>
		/// Only the disposing path does any work; a call with false returns without touching native
		/// memory.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) 
			{
				this.destroyLocalMembers();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Once the native members are handed back, the runtime is told to skip finalization
			// for this object.
			GC.SuppressFinalize(this);
		}
	}; //CLLConverter

	


	public partial class CommonClientLicensingInterface : IDisposable
	{
		/// <summary>
		/// commonClientLicensing is passed to Module1 by every public method here that makes a
		/// native call; the other pointers are handed to Module1 alongside it in
		/// destroyLocalMembers.
		/// </summary>
		private unsafe CLL.h * commonClientLicensing;
		private unsafe CLL.d * device;
		private unsafe CLL.i * configInfo;
		private unsafe CLL.j * cStr;
		CLLConverter cllConverter;
		GetEntitlementResponse getEntitlementResponse;
		QueryFeatureResponse queryFeatureResp;
		string s;
		ICollection<Entry> entryList_;

		/// <summary>
		/// Hands each non-null native pointer to Module1 routines in the order configInfo, device,
		/// cStr, commonClientLicensing, then disposes the converter; the null checks let this run
		/// when some pointers were never set.
		/// </summary>
		private unsafe void destroyLocalMembers()
		{
			if (this.configInfo != null) {
				Module1.a(this.configInfo);
				Module1.b((void *) this.configInfo);
			}
			if (this.device != null) {
				Module1.b(this.device);
				Module1.b((void *)this.device);
			}
			if (this.cStr != null) {
				Module1.a(this.cStr, 1u);
			}

			if (this.commonClientLicensing != null) {
				Module1.e(this.commonClientLicensing);
				Module1.b((void *)this.commonClientLicensing);
			}

			this.cllConverter.Dispose();
		}

		public unsafe DeviceResponse activateDevice(DeviceRequest devRequest, int borrowInterval)
		{
			// The signed interval is reinterpreted as unsigned, so a negative value becomes a
			// large one, for example -1 becomes 4294967295, while the 0 passed by refreshDevice
			// stays 0.
			uint interval = (uint)borrowInterval;
			CLL.f * devRsp;
			CLL.g * reqBuf = cllConverter.convertC(devRequest);
			devRsp = Module1.a(this.commonClientLicensing, reqBuf, interval);
			return cllConverter.convertCLR(devRsp);
		}

		public unsafe bool deactivateDevice(DeviceInfo devInfo)
		{
			CLL.d * pDev = cllConverter.convertC(devInfo);
			return Module1.a(this.commonClientLicensing, pDev);
		}

		/// <summary>
		/// A refresh is an activation with a borrow interval of 0.
		/// </summary>
		public DeviceResponse refreshDevice(DeviceRequest devRequest)
		{
			return this.activateDevice(devRequest, 0);
		}


		/// <summary>
		/// The native request comes from the converter, and the native response is read back field
		/// by field by convertCLR(CLL.e*).
		/// </summary>
		public unsafe AcquireLicenseResponse acquireLicense(FeatureInfoCount featureInfoCount)
		{
			CLL.e * licenseResponse;
			CLL.b * fInfoCount = cllConverter.convertC(featureInfoCount);
			licenseResponse = Module1.a(this.commonClientLicensing, fInfoCount);
			return cllConverter.convertCLR(licenseResponse);
		}

		/// <summary>
		/// Converts a previously returned license response back to native form for the native call;
		/// the status byte it returns becomes a boxed bool.
		/// </summary>
		public unsafe StatusResponse releaseLicense(AcquireLicenseResponse acquireLicenseResponse)
		{
			CLL.c * stResponse;
			CLL.e * licenseResponse = cllConverter.convertC(acquireLicenseResponse);
			stResponse = Module1.a(this.commonClientLicensing, licenseResponse);
			return cllConverter.convertCLR(stResponse);
		}

		/// <summary>
		/// The short form passes true as the second argument, unlike queryFeaturesFromFile, whose
		/// short form passes false.
		/// </summary>
		public QueryFeatureResponse queryFeaturesFromFNEServer(FeatureInfo featureInfo)
		{
			return this.queryFeaturesFromFNEServer(featureInfo, true);
		}

		public unsafe StatusResponse sendUsageInfo(DeviceRequest devRequest)
		{
			CLL.c * stResponse;
			CLL.g * reqBuf = cllConverter.convertC(devRequest);

			stResponse = Module1.c(this.commonClientLicensing, reqBuf);
			return cllConverter.convertCLR(stResponse);
		}

		public unsafe DeviceInfo getDeviceInfo()
		{
			CLL.d * pDev;
			pDev = Module1.d(this.commonClientLicensing);
			return this.cllConverter.convertCLR(pDev);
		}

		/// <summary>
		/// Reads the code through the shared native pointer and casts the int straight to CllCode,
		/// so values outside the enum's named members pass through unchanged.
		/// </summary>
		public unsafe CllCode Error()
		{
			CllCode errCode = (CllCode)Module1.c(this.commonClientLicensing);
			return errCode;
		}

		/// <summary>
		/// Both extended codes come through the same native pointer from different entry points and
		/// are returned as raw ints.
		/// </summary>
		public unsafe int ExtendedCllError()
		{
			int extErrCode = Module1.a(this.commonClientLicensing);
			return extErrCode;
		}

		public unsafe int ExtendedFlxError()
		{
			int extErrCode = Module1.b(this.commonClientLicensing);
			return extErrCode;
		}

		/// <summary>
		/// This method and sendRefreshRequestToFNOServer convert the request and the result the
		/// same way and differ only in the Module1 entry point they call.
		/// </summary>
		public unsafe DeviceCapabilityResponse sendRequestToFNOServer(DeviceRequest devRequest)
		{
			CLL.a * devCapResponse;
			CLL.g * reqBuf = cllConverter.convertC(devRequest);

			devCapResponse = Module1.b(this.commonClientLicensing, reqBuf);
			return this.cllConverter.convertCLR(devCapResponse);
		}

		public unsafe DeviceCapabilityResponse sendRefreshRequestToFNOServer(DeviceRequest devRequest)
		{
			CLL.a * devCapResponse;
			CLL.g * reqBuf = cllConverter.convertC(devRequest);

			devCapResponse = Module1.a(this.commonClientLicensing, reqBuf);
			return this.cllConverter.convertCLR(devCapResponse);
		}
		

		public QueryFeatureResponse queryFeaturesFromFile(string filePath, FeatureInfo featureInfo)
		{
			return this.queryFeaturesFromFile(filePath, featureInfo, false);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) 
			{
				this.destroyLocalMembers();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}; //CLLInterface

} // End of namespace PELRAVEL
