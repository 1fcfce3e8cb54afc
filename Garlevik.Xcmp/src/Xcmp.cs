using System;
using System.Collections.Generic;
using System.Linq;
using Garlevik.Xcmp.Exceptions;
using Garlevik.Xcmp.Messages;
using Garlevik.Xnl;
using Garlevik.Xnl.Messages;
using Pritatro;

namespace Garlevik.Xcmp
{
    /// <summary>
    /// XCMP connection to a radio over an XNL link. The four operation groups are this object. A
    /// reply is matched to its request by opcode (request + 0x8000), oldest request first, and
    /// comes back with that request's state.
    /// </summary>
    public partial class Xcmp : IXcmp, IDataTransfer, IDeviceDiscovery, IDeviceOperation, IRFOperation
    {
        /// <summary>
        /// Message classes by the opcode their XcmpOpcodeAttribute names.
        /// </summary>
        private static readonly Dictionary<ushort, Type> _messageTypes = typeof(Xcmp).Assembly.GetTypes()
            .Where(t => t.IsDefined(typeof(XcmpOpcodeAttribute), false))
            .ToDictionary(t => (ushort)((XcmpOpcodeAttribute)t.GetCustomAttributes(typeof(XcmpOpcodeAttribute), false)[0]).Opcode);

        /// <summary>
        /// The radio link; it is created once, so a later Connect after Disconnect reuses the same
        /// handlers.
        /// </summary>
        private readonly IXnl _xnl;
        /// <summary>
        /// Reply opcode and caller state of each request still waiting for its reply.
        /// </summary>
        private readonly List<KeyValuePair<ushort, object>> _pending = new List<KeyValuePair<ushort, object>>();

        public event XcmpConnectionDelegate OnConnect;
        public event XcmpSysMapBroadcastDelegate OnSysMapBroadcast;
        public event XcmpErrorDelegate OnError;
        public event XcmpRssiDelegate OnRssiResult;
        public event XcmpMessageReceived OnMessageReceived;

        public Xcmp()
        {
            // Handlers are attached before any Connect, so no message or sysmap that arrives
            // during connecting is lost.
            _xnl = new XnlConnection();
            _xnl.OnMessageReceived += HandlerXnlMessage;
            _xnl.OnSysmap += HandlerSysmap;
        }

        public IDataTransfer DataTransfer
        {
            get { return this; }
        }

        public IDeviceDiscovery DeviceDiscovery
        {
            get { return this; }
        }

        public IDeviceOperation DeviceOperation
        {
            get { return this; }
        }

        public IRFOperation RFOperation
        {
            get { return this; }
        }

        public IXnl Xnl
        {
            get { return _xnl; }
        }

        public bool IsConnected
        {
            get { return _xnl.IsConnected; }
        }

        public int DefaultPortNumber
        {
            // Used by the Connect overload that takes no port.
            get { return 8002; }
        }

        public void Connect(string ip, string authKey, string delta)
        {
            Connect(ip, DefaultPortNumber, authKey, delta);
        }

        public void Connect(string ip, int port, string authKey, string delta)
        {
            Connect(new XnlDevice(ip, port, authKey, delta));
        }

        /// <summary>
        /// Blocks until the radio answers, then raises OnConnect. A radio that does not answer
        /// raises OnError with CONNECTION_TIMEOUT, one that cannot be reached with NETWORK.
        /// </summary>
        public void Connect(IXnlDevice device)
        {
            // Throws before touching the link, so an open connection is never replaced.
            if (IsConnected)
            {
                throw new XcmpRadioAlreadyConnectedException();
            }
            // Failures are reported through OnError, not thrown, and return early so OnConnect is
            // not raised.
            try
            {
                _xnl.Connect(device);
            }
            catch (TimeoutException)
            {
                RaiseError(XcmpError.CONNECTION_TIMEOUT);
                return;
            }
            catch (Exception)
            {
                RaiseError(XcmpError.NETWORK);
                return;
            }
            // Copied to a local so a handler removed on another thread between the check and the
            // call cannot leave a null.
            XcmpConnectionDelegate handler = OnConnect;
            if (handler != null)
            {
                handler();
            }
        }

        public void Disconnect()
        {
            _xnl.Disconnect();
            // Stale states are dropped, so replies on a later connection are never matched to
            // requests from this one.
            lock (_pending)
            {
                _pending.Clear();
            }
        }

        public void Send(XcmpMessage message, MessageSendStatusDelegate callback, object state)
        {
            // With no destination, the request goes to the master address.
            Send(message, _xnl.MasterAddress, callback, state);
        }

        public void Send(XcmpMessage message, UInt16 destination, MessageSendStatusDelegate callback, object state)
        {
            byte[] payload = new byte[message.Length];
            message.Write(payload, 0);
            // The XnlMessage is kept on the message so the caller can tell which send the status
            // callback reports.
            message.XnlMessage = SendPayload(message.XcmpOpcode, payload, destination, callback, state);
        }

        public void Join()
        {
            _xnl.Join(System.Threading.Timeout.Infinite);
        }

        public void Join(int timeout)
        {
            _xnl.Join(timeout);
        }

        #region IDeviceDiscovery
        public void SendVerInfoRequest(VerInfoDeviceType type, UInt16 destination, object state, MessageSendStatusDelegate callback)
        {
            Send(new XcmpVersionInfoRequest { Type = type }, destination, callback, state);
        }

        public void SendXcmpRssiRequest(object state, MessageSendStatusDelegate callback)
        {
            // Its reply comes back as an XcmpRadioStatusReply and also raises OnRssiResult.
            SendXcmpRadioStatusRequest(StatusCondition.ReadRssi, state, callback);
        }

        public void SendXcmpRadioStatusRequest(StatusCondition status, object state, MessageSendStatusDelegate callback)
        {
            Send(new XcmpRadioStatusRequest(status), callback, state);
        }
        #endregion

        #region IDataTransfer
        public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, object state, MessageSendStatusDelegate callback)
        {
            // Payload of 5 bytes: opcode (2), function, protocol and session ID.
            SendData(XcmpOpcode.DATAREQ, destination, state, callback, (byte)function, (byte)dataProtocol, sessionID);
        }

        public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, byte[] payload, RemoteAddressType remoteAddressType, int garlevikID, object state, MessageSendStatusDelegate callback)
        {
            // Port 0.
            SendXcmpDataRequest(function, dataProtocol, sessionID, destination, payload, remoteAddressType, garlevikID, 0, state, callback);
        }

        /// <summary>
        /// Layout: function, protocol, session ID, payload length (2 bytes), payload, then the
        /// remote address (type, size, address, port).
        /// </summary>
        public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol dataProtocol, byte sessionID, ushort destination, byte[] payload, RemoteAddressType remoteAddressType, int garlevikID, UInt16 port, object state, MessageSendStatusDelegate callback)
        {
            XcmpDestinationAddress address = new XcmpDestinationAddress(remoteAddressType);
            // The ID fills the address from its low end, e.g. its 3 low bytes for a GarlevikID.
            byte[] id = BitConverter.GetBytes(garlevikID).ReverseBytes(Pritatro.ByteOrder.Little);
            Array.Copy(id, 4 - address.Address.Length, address.Address, 0, address.Address.Length);
            address.Port = port;
            // The length field is a ushort, so payload must be non-null and at most 65535 bytes.
            SendData(XcmpOpcode.DATAREQ, destination, state, callback, (byte)function, (byte)dataProtocol, sessionID, (ushort)payload.Length, payload, address);
        }

        public void SendXcmpDataBroadcast(DataSessionState sessionState, byte sessionID, GobFlashMessageType type, ushort destination, byte[] payloadData, MessageSendStatusDelegate callback)
        {
            SendData(XcmpOpcode.DATABRDCST, destination, null, callback, (byte)sessionState, sessionID, (byte)type, (ushort)payloadData.Length, payloadData);
        }
        #endregion

        #region IDeviceOperation
        public void SendDevMgmtRequest(DeviceType deviceType, GobFunction function, byte deviceID, ushort destination, MessageSendStatusDelegate callback)
        {
            Send(new XcmpDevMgmtRequest { DeviceType = deviceType, Function = function, DeviceID = deviceID }, destination, callback, null);
        }

        public void SendXcmpShutDownRequest(ShutDownFunction function, ShutdownReason reason, UInt16 destination, MessageSendStatusDelegate callback)
        {
            Send(new XcmpShutDownRequest { Function = function, Reason = reason }, destination, callback, null);
        }
        #endregion

        #region IRFOperation
        public void SendXcmpTxCtrlRequest(TXControlFunction function, byte mode, MessageSendStatusDelegate callback)
        {
            Send(new XcmpTxCtrlRequest(function, mode), callback, null);
        }
        #endregion

        /// <summary>
        /// Writes the opcode, then each field in network order: bytes, 16-bit values, byte arrays
        /// as they are and addresses with their StructField layout.
        /// </summary>
        private void SendData(XcmpOpcode opcode, ushort destination, object state, MessageSendStatusDelegate callback, params object[] fields)
        {
            // Two bytes for the opcode.
            int length = 2;
            foreach (object field in fields)
            {
                // Anything that is not a byte, ushort or byte[] must be an XcmpDestinationAddress,
                // or the cast throws. Example: 3 bytes, a ushort, a 10-byte array and a 6-byte
                // address give 2 + 3 + 2 + 10 + 6 = 23.
                length += (field is byte) ? 1 : (field is ushort) ? 2 : (field is byte[]) ? ((byte[])field).Length : ((XcmpDestinationAddress)field).Length;
            }
            byte[] payload = new byte[length];
            int index = Pritatro.Util.Write((ushort)opcode, payload, 0, Pritatro.ByteOrder.Little, false);
            foreach (object field in fields)
            {
                if (field is byte[])
                {
                    // Arrays go in raw with no length prefix, so callers put a ushort length field
                    // before them.
                    Array.Copy((byte[])field, 0, payload, index, ((byte[])field).Length);
                    index += ((byte[])field).Length;
                }
                else
                {
                    index = Pritatro.Util.Write(field, payload, index, Pritatro.ByteOrder.Little, true);
                }
            }
            SendPayload((ushort)opcode, payload, destination, callback, state);
        }

        /// <summary>
        /// A request (opcode below 0x8000) waits for its reply; one the radio did not take is
        /// dropped, as no reply will come.
        /// </summary>
        private XnlMessage SendPayload(ushort opcode, byte[] payload, ushort destination, MessageSendStatusDelegate callback, object state)
        {
            // The reply opcode is the request opcode with bit 15 set, e.g. 0x0010 waits for
            // 0x8010.
            KeyValuePair<ushort, object> request = new KeyValuePair<ushort, object>((ushort)(opcode | 0x8000), state);
            // Replies and other opcodes with bit 15 set expect no answer and are not tracked.
            bool isRequest = opcode < 0x8000;
            if (isRequest)
            {
                // Added before sending, so a reply that arrives before Send returns still finds
                // its entry.
                lock (_pending)
                {
                    _pending.Add(request);
                }
            }
            XnlMessage xnlMessage = new XnlMessage(XnlOpcode.Data, destination, payload);
            _xnl.Send(xnlMessage, delegate(XnlMessage message, SendStatus status)
            {
                if (isRequest && status != SendStatus.Success)
                {
                    lock (_pending)
                    {
                        // Remove takes the first entry equal in both opcode and state, which may
                        // be an older identical one.
                        _pending.Remove(request);
                    }
                }
                // The caller is told only after the pending list reflects the outcome.
                if (callback != null)
                {
                    callback(message, status);
                }
            });
            return xnlMessage;
        }

        /// <summary>
        /// Reads the payload into the message class of its opcode (a plain XcmpMessage when none
        /// names it). An RSSI reply also raises OnRssiResult.
        /// </summary>
        private void HandlerXnlMessage(XnlMessage xnlMessage)
        {
            try
            {
                // The opcode is read from the first two payload bytes, high byte first. A shorter
                // payload throws and ends up as UnknownError.
                ushort opcode = (ushort)((xnlMessage.Payload[0] << 8) | xnlMessage.Payload[1]);
                Type type;
                // Classes found by opcode must have a public parameterless constructor.
                XcmpMessage message = _messageTypes.TryGetValue(opcode, out type) ? (XcmpMessage)Activator.CreateInstance(type) : new XcmpMessage();
                message.Read(xnlMessage.Payload);
                message.XnlMessage = xnlMessage;
                object state = null;
                lock (_pending)
                {
                    // The oldest waiting request wins. An unsolicited message finds none and gets
                    // a null state.
                    int index = _pending.FindIndex(p => p.Key == opcode);
                    if (index >= 0)
                    {
                        state = _pending[index].Value;
                        _pending.RemoveAt(index);
                    }
                }
                XcmpRadioStatusReply reply = message as XcmpRadioStatusReply;
                XcmpRssiDelegate rssiHandler = OnRssiResult;
                // RSSI is raised only for a successful ReadRssi reply, and before
                // OnMessageReceived.
                if (reply != null && reply.Condition == StatusCondition.ReadRssi && reply.Result == (byte)ResultCodes.Success && rssiHandler != null)
                {
                    rssiHandler(reply.Rssi, state);
                }
                XcmpMessageReceived handler = OnMessageReceived;
                if (handler != null)
                {
                    handler(message, state);
                }
            }
            catch (Exception)
            {
                // Exceptions from subscriber handlers land here as well, after the pending entry
                // has already been removed.
                RaiseError(XcmpError.UnknownError);
            }
        }

        private void HandlerSysmap(SysmapDevice[] devices)
        {
            // Copied to a local for the same reason as OnConnect.
            XcmpSysMapBroadcastDelegate handler = OnSysMapBroadcast;
            if (handler != null)
            {
                handler(devices);
            }
        }

        private void RaiseError(XcmpError error)
        {
            XcmpErrorDelegate handler = OnError;
            if (handler != null)
            {
                handler(error);
            }
        }
    }
}
