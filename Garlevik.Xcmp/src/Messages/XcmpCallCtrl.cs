using System;
using Pritatro;

namespace Garlevik.Xcmp.Messages
{

    /// <summary>
    /// The group ID size is fixed at 3 and has no setter.
    /// </summary>
    public class XcmpGroupIDInformation
    {
        private int _groupIDSize=3;
        [StructField(Order = 0)]
        public int GroupIDSize
        {
            get { return _groupIDSize; }
        }
        [StructField(Order = 1)]
        public int GroupIDValue { get; set; }
        public UInt16 Length
        {
            // 1 size byte + 3 value bytes.
            get { return 4; }
        }
        /// <summary>
        /// Returns the offset just past the written fields so that the caller can keep writing.
        /// </summary>
        public int Write(byte[] data, int startIndex)
        {
            startIndex = Pritatro.Util.Write(this, data, startIndex, Pritatro.ByteOrder.Little, true);
            return startIndex;
        }
    }

    /// <summary>
    /// Call state broadcast.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.CALLCTRLBRDCST)]
    public class XcmpCallCtrlBroadcast : XcmpMessage
    {
        CallType _calltype=0;
        CallState _callState=0;

        [StructField(Order = 2)]
        public CallType CallType
        {
            get { return _calltype; }
            set { _calltype = value; }
        }
        [StructField(Order = 3)]
        public CallState CallState
        {
            get { return _callState; }
            set { _callState = value; }
        }
        [StructField(Order = 3)]
        public XcmpDestinationAddress RemoteAddress { get; set; }
        [StructField(Order = 4)]
        public XcmpGroupIDInformation GroupIDInformation { get; set; }
        /// <summary>
        /// Covers only the opcode, CallType and CallState. RemoteAddress and GroupIDInformation are
        /// not counted.
        /// </summary>
        public override UInt16 Length
        {
            get
            {
                return 4;
            }
        }

        public XcmpCallCtrlBroadcast()
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.CALLCTRLBRDCST;
        }
        public XcmpCallCtrlBroadcast(CallType callType, CallState callState, XcmpDestinationAddress remoteAddress, XcmpGroupIDInformation groupIDInformation)
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.CALLCTRLBRDCST;
            _calltype = callType;
            _callState = callState;
            RemoteAddress = remoteAddress;
            GroupIDInformation = groupIDInformation;
        }
    }

    /// <summary>
    /// Wire codes with gaps at 3 and 7. Keep the numbers as they are.
    /// </summary>
    public enum CallType : byte
    {
        NoCallFeature = 0,
        SelectiveCall = 1,
        CallAlert = 2,
        EnhancedPrivateCall = 4,
        PrivatePhoneCall = 5,
        GroupCall = 6,
        CallAlertWithVoice = 8,
        TelegramCall = 9,
        GroupPhoneCall = 10
    }

    /// <summary>
    /// Wire codes. 6 is not defined.
    /// </summary>
    public enum CallState : byte
    {
        CallDecoded = 1,
        CallInProgress = 2,
        CallEnded = 3,
        CallInitiated = 4,
        NoAck = 5,
        CallInHangtime = 7,
        CallDecodedClear = 8,
        CallDecodedKeyMatched = 9,
        CallDecodedKeyMismatched = 10,
        CallBusyQueued = 11,
        ChannelAssigned = 12,
        SystemDenial = 13
    }
}
