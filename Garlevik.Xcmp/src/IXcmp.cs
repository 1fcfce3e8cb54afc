using System;
using Garlevik.Xcmp.Messages;
using Garlevik.Xnl;
using Garlevik.Xnl.Messages;

namespace Garlevik.Xcmp
{
    /// <summary>
    ///  Delegate for Xcmp connection events
    /// </summary>
    public delegate void XcmpConnectionDelegate();
    /// <summary>
    /// Delegate for Xcmp system map Broadcast events
    /// </summary>
    public delegate void XcmpSysMapBroadcastDelegate(SysmapDevice[] connectedDevices);
    /// <summary>
    /// Delegate for general Xcmp error events
    /// </summary>
    public delegate void XcmpErrorDelegate(XcmpError error);
    /// <summary>
    /// Delegate for Rssi reply events
    /// </summary>
    public delegate void XcmpRssiDelegate(double rssiValue, object state);
    /// <summary>
    /// An XCMP error code
    /// </summary>
    public enum XcmpError
    {
        /// <summary>
        /// These are negative, so they never collide with the byte-sized ResultCodes.
        /// </summary>
        UnknownError=-200,
        InvalidParameter=-199,
        AlreadyConnected=-198,
        ConnectionFailure=-197,
        NoReply=-196,
        RequestTimeout=-195,
        /// <summary>
        /// The radio cannot be reached ("Connection to radio failed").
        /// </summary>
        NETWORK=ConnectionFailure,
        /// <summary>
        /// The radio took the connection but did not answer it within the timeout.
        /// </summary>
        CONNECTION_TIMEOUT=NoReply
    }
    /// <summary>
    /// state is the object the caller passed when sending.
    /// </summary>
    public delegate void XcmpMessageReceived(XcmpMessage message, object state);

    public interface IDeviceDiscovery
    {
        /// <summary>
        /// The caller's state object is returned through the callback so that a reply can be
        /// matched to its request.
        /// </summary>
        void SendVerInfoRequest(VerInfoDeviceType type, UInt16 destination, object state, MessageSendStatusDelegate callback);
        void SendXcmpRssiRequest(object state, MessageSendStatusDelegate callback);
        void SendXcmpRadioStatusRequest(StatusCondition status, object state, MessageSendStatusDelegate callback);
    }

    public interface IDataTransfer
    {
        void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, object state, MessageSendStatusDelegate callback);
        /// <summary>
        /// remoteAddressType and garlevikID are used to build the destination address of the data
        /// request.
        /// </summary>
        void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, byte[] payload, RemoteAddressType remoteAddressType, int garlevikID, object state, MessageSendStatusDelegate callback);
        void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, byte[] payload, RemoteAddressType remoteAddressType, int garlevikID, UInt16 port, object state, MessageSendStatusDelegate callback);
        /// <summary>
        /// Broadcast form: takes the session state and flash message type instead of a transfer
        /// function.
        /// </summary>
        void SendXcmpDataBroadcast(DataSessionState sessionState, byte sessionID, GobFlashMessageType type, ushort destination, byte[] payloadData, MessageSendStatusDelegate callback);
    }

    public interface IDeviceOperation
    {
        void SendDevMgmtRequest(DeviceType deviceType, GobFunction function, byte deviceID, ushort destination, MessageSendStatusDelegate callback);
        void SendXcmpShutDownRequest(ShutDownFunction function, ShutdownReason reason, UInt16 destination, MessageSendStatusDelegate callback);
    }

    public interface IRFOperation
    {
        void SendXcmpTxCtrlRequest(TXControlFunction function, byte mode, MessageSendStatusDelegate callback);
    }

    /// <summary>
    /// Connection to a radio. The message groups are reached through the four properties. Events
    /// report connection, system map, errors, RSSI and received messages.
    /// </summary>
    public interface IXcmp
    {
        IDataTransfer DataTransfer { get; }
        IDeviceDiscovery DeviceDiscovery { get; }
        IDeviceOperation DeviceOperation { get; }
        IRFOperation RFOperation { get; }
        event XcmpConnectionDelegate OnConnect;
        event XcmpSysMapBroadcastDelegate OnSysMapBroadcast;
        event XcmpErrorDelegate OnError;
        event XcmpRssiDelegate OnRssiResult;
        event XcmpMessageReceived OnMessageReceived;
        IXnl Xnl { get; }
        bool IsConnected { get; }
        int DefaultPortNumber { get; }
        /// <summary>
        /// The overloads without a port use DefaultPortNumber.
        /// </summary>
        void Connect(string ip, string authKey, string delta);
        void Connect(string ip, int port, string authKey, string delta);
        void Connect(IXnlDevice device);
        void Disconnect();
        /// <summary>
        /// The overload without a destination leaves the target to the implementation.
        /// </summary>
        void Send(XcmpMessage message, UInt16 destination, MessageSendStatusDelegate callback, object state);
        void Send(XcmpMessage message, MessageSendStatusDelegate callback, object state);
        void Join();
        /// <summary>
        /// timeout bounds the wait, while Join() has no bound.
        /// </summary>
        void Join(int timeout);
    }
}
