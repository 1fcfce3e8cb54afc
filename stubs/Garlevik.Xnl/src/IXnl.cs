// Stand-in for the maker's XNL library, which is not part of the first commit. It holds only the
// members that Garlevik.Xcmp and SsOutboundController use: a TCP link to the radio that carries
// XCMP payloads, reports the send status of each message and hands received payloads up.
using Garlevik.Xnl.Messages;

namespace Garlevik.Xnl
{
    /// <summary>
    /// Outcome of one sent message.
    /// </summary>
    public enum SendStatus
    {
        /// <summary>
        /// The device acknowledged the message.
        /// </summary>
        Success,
        /// <summary>
        /// The device did not acknowledge the message within the acknowledgement timeout.
        /// </summary>
        NoAck,
        /// <summary>
        /// The message could not be written, for example because the link is closed.
        /// </summary>
        Failure
    }

    /// <summary>
    /// Called once per sent message with its send status.
    /// </summary>
    public delegate void MessageSendStatusDelegate(XnlMessage message, SendStatus status);

    /// <summary>
    /// Called for each data message the device sends.
    /// </summary>
    public delegate void XnlMessageReceivedDelegate(XnlMessage message);

    /// <summary>
    /// Called when the device sends its system map.
    /// </summary>
    public delegate void XnlSysmapDelegate(SysmapDevice[] devices);

    /// <summary>
    /// A device listed in the system map.
    /// </summary>
    public class SysmapDevice
    {
        public ushort Address { get; set; }
        public byte DeviceType { get; set; }
    }

    /// <summary>
    /// The device to connect to.
    /// </summary>
    public interface IXnlDevice
    {
        string IPAddress { get; }
        int Port { get; }
        /// <summary>
        /// Authentication key and delta. This stand-in does no authentication and never reads them.
        /// </summary>
        string AuthKey { get; }
        string Delta { get; }
    }

    /// <summary>
    /// A link to one device.
    /// </summary>
    public interface IXnl
    {
        event XnlMessageReceivedDelegate OnMessageReceived;
        event XnlSysmapDelegate OnSysmap;
        bool IsConnected { get; }
        /// <summary>
        /// Address of the device at the other end, given in its connection reply.
        /// </summary>
        ushort MasterAddress { get; }
        /// <summary>
        /// Blocks until the device has answered. Throws a SocketException when it cannot be
        /// reached and a TimeoutException when it does not answer.
        /// </summary>
        void Connect(IXnlDevice device);
        void Disconnect();
        /// <summary>
        /// Returns at once; the callback gets the send status later.
        /// </summary>
        void Send(XnlMessage message, MessageSendStatusDelegate callback);
        /// <summary>
        /// Waits until the link has closed, at most timeout milliseconds (Timeout.Infinite for no
        /// bound).
        /// </summary>
        void Join(int timeout);
    }
}
