// Stand-in for the native licensing client (CLL): the native records that PELRAVEL's
// CLLConverter reads and writes, laid out as the converter expects (24-byte strings with the
// capacity word at offset 20, and the byte offsets its comments give).
namespace std
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The 24-byte header of a native string record; see CLL.j.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct ContainerHeader
    {
    }
}

namespace CLL
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native string: up to 15 characters inline from byte 0, otherwise a pointer at byte 0;
    /// the length sits at 16 and the capacity at 20 (capacity 16 or more means a pointer).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct j
    {
        [FieldOffset(0)] public fixed sbyte buffer[16];
        [FieldOffset(0)] public sbyte* pointer;
        [FieldOffset(16)] public uint size;
        [FieldOffset(20)] public uint capacity;
    }

    /// <summary>
    /// Feature name, version and counts (total, available, overage): 60 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 60)]
    public struct b
    {
        [FieldOffset(0)] public j featureName;
        [FieldOffset(24)] public j featureVersion;
        [FieldOffset(48)] public int featureCount;
        [FieldOffset(52)] public int featureAvailableCount;
        [FieldOffset(56)] public int featureOverageCount;
    }

    /// <summary>
    /// Status response: the first byte is the status.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct c
    {
        [FieldOffset(0)] public byte status;
    }

    /// <summary>
    /// Device: id, type and alias.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    public struct d
    {
        [FieldOffset(0)] public j deviceId;
        [FieldOffset(24)] public j deviceType;
        [FieldOffset(48)] public j deviceAlias;
    }

    /// <summary>
    /// Licence response: reference id, expiration date, permanent and unlimited flags, the
    /// feature record at byte 52 (a b, reached through FeatureInfoCount), vendor string and
    /// host id. Feature properties of a query use the same record.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 160)]
    public unsafe struct e
    {
        public const int FeatureInfoCountOffset = 52;
        [FieldOffset(0)] public j referenceId;
        [FieldOffset(24)] public j expirationDate;
        [FieldOffset(48)] public byte isPermanent;
        [FieldOffset(49)] public byte isUnlimited;
        [FieldOffset(112)] public j vendorString;
        [FieldOffset(136)] public j hostIDString;
    }

    /// <summary>
    /// Device response: the device and its vendor key/value pairs.
    /// </summary>
    public unsafe struct f
    {
        public d device;
        public l* dictionary;
        public int dictionaryCount;
    }

    /// <summary>
    /// Device capability response: the device and the binary response.
    /// </summary>
    public unsafe struct a
    {
        public d device;
        public byte* binaryResponse;
        public int binaryResponseSize;
    }

    /// <summary>
    /// Device request: the device, activation ids with counts, feature counts and vendor pairs.
    /// </summary>
    public unsafe struct g
    {
        public d device;
        public k* activationInfoList;
        public int activationInfoCount;
        public b* featureInfoCountList;
        public int featureInfoCount;
        public l* vendorDictionary;
        public int vendorDictionaryCount;
    }

    /// <summary>
    /// Activation id and count.
    /// </summary>
    public struct k
    {
        public j activationId;
        public int activationCount;
    }

    /// <summary>
    /// Key/value pair of strings.
    /// </summary>
    public struct l
    {
        public j key;
        public j value;
    }

    /// <summary>
    /// Configuration the client is created with.
    /// </summary>
    public struct i
    {
        public j trustedStoragePath;
        public j fnoServerURL;
        public j fneServerURL;
        public int serverResponseTimeout;
    }

    /// <summary>
    /// Feature query response: feature properties held in licence response records.
    /// </summary>
    public unsafe struct m
    {
        public e* featurePropertiesList;
        public int featurePropertiesCount;
    }

    /// <summary>
    /// Entitlement lookup response.
    /// </summary>
    public unsafe struct q
    {
        public n* entitlementResponseList;
        public int entitlementResponseCount;
    }

    /// <summary>
    /// Entitlement: its id and line items.
    /// </summary>
    public unsafe struct n
    {
        public j entitlementId;
        public o* lineItemList;
        public int lineItemCount;
    }

    /// <summary>
    /// Line item of an entitlement.
    /// </summary>
    public unsafe struct o
    {
        public j activationId;
        public j expirationDate;
        public byte isPermanent;
        public byte isTrustedType;
        public int availableCount;
        public int totalCount;
        public p* productInfoList;
        public int productInfoCount;
    }

    /// <summary>
    /// Product name and version.
    /// </summary>
    public struct p
    {
        public j productName;
        public j productVersion;
    }

    /// <summary>
    /// The client: its configuration, this machine's device, the last error codes and the
    /// responses it hands back (owned by the client, valid until the next call of that kind).
    /// </summary>
    public struct h
    {
        public i configInfo;
        public d device;
        public int error;
        public int extendedCllError;
        public int extendedFlxError;
        public f deviceResponse;
        public a capabilityResponse;
        public c statusResponse;
        public e licenseResponse;
        public m queryFeatureResponse;
        public q entitlementResponse;
    }
}
