using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PELRAVEL
{
	/// <summary>
	/// The managed-to-native half of the converter, and the native responses it reads besides
	/// those in PELRAVEL.cs. Each native record it builds stays valid until the next conversion of
	/// the same kind or until the converter is disposed.
	/// </summary>
	public partial class CLLConverter
	{
		/// <summary>
		/// Reads a native string record with the inline-or-pointer rule of the other conversions.
		/// </summary>
		internal unsafe string convertCLR(CLL.j* str)
		{
			// Capacity 16 or more means the characters are held through pointer. Below that, e.g.
			// 15, they sit in buffer. Either way reading stops at the first zero byte.
			sbyte* chars = (16u <= str->capacity) ? str->pointer : str->buffer;
			return new string(chars);
		}

		/// <summary>
		/// Builds a native string record in target; a null string becomes an empty one.
		/// </summary>
		internal unsafe void convertC(string value, CLL.j* target)
		{
			// An ANSI copy; characters with no ANSI form are replaced. It is freed even if the
			// call throws, so target must not keep this pointer.
			IntPtr chars = Marshal.StringToHGlobalAnsi(value ?? String.Empty);
			try
			{
				Module1.a(target, (sbyte*)chars);
			}
			finally
			{
				Marshal.FreeHGlobal(chars);
			}
		}

		public unsafe CLL.d* convertC(DeviceInfo devInfo)
		{
			// Frees the earlier device record, so a pointer from the previous call is invalid
			// after this.
			destroyDevice();
			device = (CLL.d*)Module1.a((uint)sizeof(CLL.d));
			fill(devInfo, device);
			return device;
		}

		public unsafe CLL.b* convertC(FeatureInfoCount fInfoCount)
		{
			destroyFeatureInfoCount();
			featureInfoCount = (CLL.b*)Module1.a((uint)sizeof(CLL.b));
			fill(fInfoCount, featureInfoCount);
			return featureInfoCount;
		}

		/// <summary>
		/// Lays the response out as convertCLR(CLL.e*) reads it, the feature record at byte 52.
		/// </summary>
		public unsafe CLL.e* convertC(AcquireLicenseResponse acquireLicenseResponse)
		{
			destroyLicenseResponse();
			licenseResponse = (CLL.e*)Module1.a((uint)sizeof(CLL.e));
			FeatureProperties properties = acquireLicenseResponse.featureProperties;
			convertC(acquireLicenseResponse.referenceId, &licenseResponse->referenceId);
			convertC(properties.expirationDate, &licenseResponse->expirationDate);
			// Booleans are stored as 1 or 0 bytes.
			licenseResponse->isPermanent = (byte)(properties.isPermanent ? 1 : 0);
			licenseResponse->isUnlimited = (byte)(properties.isUnlimited ? 1 : 0);
			// Reached by byte offset; destroyLicenseResponse must use the same offset.
			fill(properties.featureInfoCount, (CLL.b*)((byte*)licenseResponse + CLL.e.FeatureInfoCountOffset));
			convertC(properties.vendorString, &licenseResponse->vendorString);
			convertC(properties.hostIDString, &licenseResponse->hostIDString);
			return licenseResponse;
		}

		/// <summary>
		/// Copies the device, activation ids, feature counts and vendor pairs into one native
		/// request; missing lists become empty ones.
		/// </summary>
		public unsafe CLL.g* convertC(DeviceRequest devRequest)
		{
			destroyDeviceRequest();
			deviceRequest = (CLL.g*)Module1.a((uint)sizeof(CLL.g));
			// A null deviceInfo becomes three empty strings.
			fill(devRequest.deviceInfo ?? new DeviceInfo(), &deviceRequest->device);

			ICollection<ActivationInfo> activations = devRequest.activationInfoList ?? new List<ActivationInfo>();
			// Each count is raised only as its entry is written, so destroyDeviceRequest frees
			// only entries that were filled. An empty list gives a zero-size block.
			deviceRequest->activationInfoList = (CLL.k*)Module1.a((uint)(activations.Count * sizeof(CLL.k)));
			foreach (ActivationInfo activation in activations)
			{
				CLL.k* item = deviceRequest->activationInfoList + deviceRequest->activationInfoCount++;
				convertC(activation.activationId, &item->activationId);
				item->activationCount = activation.activationCount;
			}

			ICollection<FeatureInfoCount> features = devRequest.featureInfoCountList ?? new List<FeatureInfoCount>();
			deviceRequest->featureInfoCountList = (CLL.b*)Module1.a((uint)(features.Count * sizeof(CLL.b)));
			foreach (FeatureInfoCount feature in features)
				fill(feature, deviceRequest->featureInfoCountList + deviceRequest->featureInfoCount++);

			IDictionary<string, string> vendor = devRequest.vendorDictionary ?? new Dictionary<string, string>();
			deviceRequest->vendorDictionary = (CLL.l*)Module1.a((uint)(vendor.Count * sizeof(CLL.l)));
			foreach (KeyValuePair<string, string> pair in vendor)
			{
				CLL.l* item = deviceRequest->vendorDictionary + deviceRequest->vendorDictionaryCount++;
				convertC(pair.Key, &item->key);
				convertC(pair.Value, &item->value);
			}
			return deviceRequest;
		}

		/// <summary>
		/// The device and its vendor pairs, in key order.
		/// </summary>
		public unsafe DeviceResponse convertCLR(CLL.f* devResponse)
		{
			// Kept on the converter as well as returned.
			deviceResp = new DeviceResponse(convertCLR(&devResponse->device));
			deviceResp.dictionary = new cliext.OrderedMap();
			for (int index = 0; index < devResponse->dictionaryCount; index++)
			{
				CLL.l* pair = devResponse->dictionary + index;
				deviceResp.dictionary.Add(convertCLR(&pair->key), convertCLR(&pair->value));
			}
			return deviceResp;
		}

		public unsafe DeviceCapabilityResponse convertCLR(CLL.a* capabilityResponse)
		{
			devCapabilityResponse = new DeviceCapabilityResponse();
			devCapabilityResponse.deviceInfo = convertCLR(&capabilityResponse->device);
			devCapabilityResponse.binaryResponseSize = capabilityResponse->binaryResponseSize;
			devCapabilityResponse.binaryResponse = new byte[capabilityResponse->binaryResponseSize];
			// A size of zero gives an empty array with no copy. A negative size throws on the
			// array allocation above.
			if (0 < capabilityResponse->binaryResponseSize)
				Marshal.Copy((IntPtr)capabilityResponse->binaryResponse, devCapabilityResponse.binaryResponse, 0, capabilityResponse->binaryResponseSize);
			return devCapabilityResponse;
		}

		/// <summary>
		/// Each feature comes in a licence response record; only its feature properties are kept.
		/// </summary>
		public unsafe QueryFeatureResponse convertCLR(CLL.m* queryResponse)
		{
			ICollection<FeatureProperties> list = new cliext.CloneableFeaturePropertyList();
			for (int index = 0; index < queryResponse->featurePropertiesCount; index++)
				list.Add(convertCLR(queryResponse->featurePropertiesList + index).featureProperties);
			queryFeatureResp = new QueryFeatureResponse(null, list);
			return queryFeatureResp;
		}

		public unsafe GetEntitlementResponse convertCLR(CLL.q* entitlementResponse)
		{
			ICollection<EntitlementResponse> entitlements = new cliext.EntitlementResponseList();
			for (int index = 0; index < entitlementResponse->entitlementResponseCount; index++)
			{
				CLL.n* entitlement = entitlementResponse->entitlementResponseList + index;
				List<LineItem> lineItems = new List<LineItem>();
				for (int itemIndex = 0; itemIndex < entitlement->lineItemCount; itemIndex++)
				{
					CLL.o* item = entitlement->lineItemList + itemIndex;
					LineItem lineItem = new LineItem(convertCLR(&item->activationId), convertCLR(&item->expirationDate), item->isPermanent != 0, item->isTrustedType != 0, &item->availableCount, &item->totalCount);
					lineItem.productInfoList = new cliext.CloneableProductInfoList();
					for (int productIndex = 0; productIndex < item->productInfoCount; productIndex++)
					{
						CLL.p* product = item->productInfoList + productIndex;
						lineItem.productInfoList.Add(new ProductInfo(convertCLR(&product->productName), convertCLR(&product->productVersion)));
					}
					lineItems.Add(lineItem);
				}
				entitlements.Add(new EntitlementResponse(convertCLR(&entitlement->entitlementId), lineItems));
			}
			getEntitlementResponse = new GetEntitlementResponse(entitlements);
			return getEntitlementResponse;
		}

		private unsafe void fill(DeviceInfo devInfo, CLL.d* target)
		{
			convertC(devInfo.deviceId, &target->deviceId);
			convertC(devInfo.deviceType, &target->deviceType);
			convertC(devInfo.deviceAlias, &target->deviceAlias);
		}

		private unsafe void fill(FeatureInfoCount fInfoCount, CLL.b* target)
		{
			convertC(fInfoCount.featureName, &target->featureName);
			convertC(fInfoCount.featureVersion, &target->featureVersion);
			target->featureCount = fInfoCount.featureCount;
			target->featureAvailableCount = fInfoCount.featureAvailableCount;
			target->featureOverageCount = fInfoCount.featureOverageCount;
		}

		/// <summary>
		/// Frees only the two strings; whoever owns the record's memory frees it.
		/// </summary>
		private static unsafe void destroy(CLL.b* fInfoCount)
		{
			Module1.a(&fInfoCount->featureName, 0u);
			Module1.a(&fInfoCount->featureVersion, 0u);
		}

		private unsafe void destroyDevice()
		{
			if (device != null)
			{
				// Contents first, then the block, since freeing the block first would leave the
				// strings unreachable.
				Module1.b(device);
				Module1.b((void*)device);
				// Nulled so a second destroy call does nothing.
				device = null;
			}
		}

		private unsafe void destroyFeatureInfoCount()
		{
			if (featureInfoCount != null)
			{
				destroy(featureInfoCount);
				Module1.b((void*)featureInfoCount);
				featureInfoCount = null;
			}
		}

		private unsafe void destroyLicenseResponse()
		{
			if (licenseResponse != null)
			{
				Module1.a(&licenseResponse->referenceId, 0u);
				Module1.a(&licenseResponse->expirationDate, 0u);
				destroy((CLL.b*)((byte*)licenseResponse + CLL.e.FeatureInfoCountOffset));
				Module1.a(&licenseResponse->vendorString, 0u);
				Module1.a(&licenseResponse->hostIDString, 0u);
				Module1.b((void*)licenseResponse);
				licenseResponse = null;
			}
		}

		private unsafe void destroyDeviceRequest()
		{
			if (deviceRequest != null)
			{
				// Entries are released before their arrays, and the arrays before the record,
				// because each pointer is read from the one freed after it.
				Module1.b(&deviceRequest->device);
				for (int index = 0; index < deviceRequest->activationInfoCount; index++)
					Module1.a(&deviceRequest->activationInfoList[index].activationId, 0u);
				for (int index = 0; index < deviceRequest->featureInfoCount; index++)
					destroy(deviceRequest->featureInfoCountList + index);
				for (int index = 0; index < deviceRequest->vendorDictionaryCount; index++)
				{
					Module1.a(&deviceRequest->vendorDictionary[index].key, 0u);
					Module1.a(&deviceRequest->vendorDictionary[index].value, 0u);
				}
				Module1.b((void*)deviceRequest->activationInfoList);
				Module1.b((void*)deviceRequest->featureInfoCountList);
				Module1.b((void*)deviceRequest->vendorDictionary);
				Module1.b((void*)deviceRequest);
				deviceRequest = null;
			}
		}

		/// <summary>
		/// Frees every native record the converter built.
		/// </summary>
		private void destroyLocalMembers()
		{
			// Each step is a no-op for a record already freed, so calling this twice is harmless.
			destroyDevice();
			destroyFeatureInfoCount();
			destroyLicenseResponse();
			destroyDeviceRequest();
		}
	}
}
