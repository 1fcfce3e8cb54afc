// Stand-in for the native licensing client (CLL) that PELRAVEL wraps: its exported functions
// (Module1). It reaches no licence server: every call that would (activate, refresh, deactivate,
// acquire, release, usage, capability and feature queries, entitlement lookup) and every
// licence or trial file it is given is refused with CLL_NO_LICENSE_AVAILABLE. Memory and
// string functions do the real work; device info answers from this machine.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using CLL;

public static unsafe class Module1
{
    #region Error codes (as PELRAVEL.CllCode numbers them)

    private const int CLL_SUCCESS = 0;
    private const int CLL_SERVER_DOWN = 2;
    private const int CLL_NO_LICENSE_AVAILABLE = 3;
    private const int CLL_ERROR = 4;

    #endregion

    #region Memory and strings

    /// <summary>
    /// Allocates size bytes, zeroed.
    /// </summary>
    public static void* a(uint size)
    {
        byte* memory = (byte*)Marshal.AllocHGlobal((int)Math.Max(size, 1u));
        for (uint index = 0; index < size; index++)
            memory[index] = 0;
        return memory;
    }

    /// <summary>
    /// Frees memory from a(uint).
    /// </summary>
    public static void b(void* memory)
    {
        if (memory != null)
            Marshal.FreeHGlobal((IntPtr)memory);
    }

    /// <summary>
    /// Frees a block handed out by the client.
    /// </summary>
    public static void a(void* memory)
    {
        b(memory);
    }

    /// <summary>
    /// Builds a string record from zero-terminated characters: inline below 16 characters,
    /// otherwise in its own block.
    /// </summary>
    public static void a(j* target, sbyte* chars)
    {
        uint length = 0;
        if (chars != null)
            while (chars[length] != 0)
                length++;
        *target = default(j);
        sbyte* destination;
        if (length < 16)
        {
            target->capacity = 15;
            destination = target->buffer;
        }
        else
        {
            target->capacity = length;
            target->pointer = (sbyte*)a(length + 1);
            destination = target->pointer;
        }
        for (uint index = 0; index < length; index++)
            destination[index] = chars[index];
        destination[length] = 0;
        target->size = length;
    }

    /// <summary>
    /// Destroys a string record; with bit 1 of flags set the record itself is freed too.
    /// </summary>
    public static void a(j* str, uint flags)
    {
        if (str->capacity >= 16)
            b(str->pointer);
        *str = default(j);
        if ((flags & 1) != 0)
            b((void*)str);
    }

    private static void Assign(j* target, string value)
    {
        IntPtr chars = Marshal.StringToHGlobalAnsi(value ?? string.Empty);
        a(target, (sbyte*)chars);
        Marshal.FreeHGlobal(chars);
    }

    private static void Copy(j* target, j* source)
    {
        a(target, source->capacity >= 16 ? source->pointer : source->buffer);
    }

    #endregion

    #region Destructors

    public static void b(d* device)
    {
        a(&device->deviceId, 0u);
        a(&device->deviceType, 0u);
        a(&device->deviceAlias, 0u);
    }

    public static void a(i* configInfo)
    {
        a(&configInfo->trustedStoragePath, 0u);
        a(&configInfo->fnoServerURL, 0u);
        a(&configInfo->fneServerURL, 0u);
    }

    public static void e(h* client)
    {
        a(&client->configInfo);
        b(&client->device);
    }

    #endregion

    #region Client

    /// <summary>
    /// Creates the client in the given memory from its configuration; its device is this
    /// machine (first network address, OS, host name).
    /// </summary>
    public static void a(h* client, i* configInfo)
    {
        *client = default(h);
        Copy(&client->configInfo.trustedStoragePath, &configInfo->trustedStoragePath);
        Copy(&client->configInfo.fnoServerURL, &configInfo->fnoServerURL);
        Copy(&client->configInfo.fneServerURL, &configInfo->fneServerURL);
        client->configInfo.serverResponseTimeout = configInfo->serverResponseTimeout;

        string address = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress().ToString())
            .FirstOrDefault(s => s.Length > 0 && s.Trim('0').Length > 0);
        Assign(&client->device.deviceId, address ?? Environment.MachineName);
        Assign(&client->device.deviceType, Environment.OSVersion.Platform.ToString());
        Assign(&client->device.deviceAlias, Environment.MachineName);
    }

    private static void Refuse(h* client, int extendedError)
    {
        client->error = CLL_NO_LICENSE_AVAILABLE;
        client->extendedCllError = extendedError;
        client->extendedFlxError = 0;
    }

    /// <summary>
    /// Activation (or refresh, with a zero borrow interval): refused.
    /// </summary>
    public static f* a(h* client, g* request, uint borrowInterval)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return &client->deviceResponse;
    }

    /// <summary>
    /// Deactivation: refused.
    /// </summary>
    public static bool a(h* client, d* device)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return false;
    }

    /// <summary>
    /// Licence acquisition: refused, with an empty licence response.
    /// </summary>
    public static e* a(h* client, b* featureInfoCount)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return &client->licenseResponse;
    }

    /// <summary>
    /// Licence release: refused, status false.
    /// </summary>
    public static c* a(h* client, e* licenseResponse)
    {
        Refuse(client, CLL_SERVER_DOWN);
        client->statusResponse.status = 0;
        return &client->statusResponse;
    }

    /// <summary>
    /// Usage report: refused, status false.
    /// </summary>
    public static c* c(h* client, g* request)
    {
        Refuse(client, CLL_SERVER_DOWN);
        client->statusResponse.status = 0;
        return &client->statusResponse;
    }

    /// <summary>
    /// Capability request: refused, empty response.
    /// </summary>
    public static a* b(h* client, g* request)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return &client->capabilityResponse;
    }

    /// <summary>
    /// Capability refresh request: refused, empty response.
    /// </summary>
    public static a* a(h* client, g* request)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return &client->capabilityResponse;
    }

    /// <summary>
    /// Offline (file) licence response: refused.
    /// </summary>
    public static bool a(h* client, j* filePath)
    {
        Refuse(client, CLL_ERROR);
        return false;
    }

    /// <summary>
    /// Feature query, from the server or from a licence or trial file: refused, no features.
    /// </summary>
    public static m* a(h* client, j* filePath, b* featureInfo, bool fromServer)
    {
        Refuse(client, fromServer ? CLL_SERVER_DOWN : CLL_ERROR);
        return &client->queryFeatureResponse;
    }

    /// <summary>
    /// Entitlement lookup: refused, no entitlements.
    /// </summary>
    public static q* b(h* client, j* entitlementId)
    {
        Refuse(client, CLL_SERVER_DOWN);
        return &client->entitlementResponse;
    }

    /// <summary>
    /// This machine's device; a local call that succeeds.
    /// </summary>
    public static d* d(h* client)
    {
        client->error = CLL_SUCCESS;
        client->extendedCllError = 0;
        client->extendedFlxError = 0;
        return &client->device;
    }

    public static int c(h* client)
    {
        return client->error;
    }

    public static int a(h* client)
    {
        return client->extendedCllError;
    }

    public static int b(h* client)
    {
        return client->extendedFlxError;
    }

    #endregion
}
