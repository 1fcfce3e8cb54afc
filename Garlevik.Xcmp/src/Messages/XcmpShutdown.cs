using Pritatro;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Wire codes carried in shutdown messages. The numbers must stay as they are.
    /// </summary>
    public enum ShutdownReason: byte
    {
        ReasonNotSpecified = 0x00,
        PowerButtonPressed = 0x01,
        IgnitionTransitionedToInactive = 0x02,
        RemoteCommandReceived = 0x03
    }

    public enum ShutDownFunction : byte
    {
        ShutDownDevice = 0x01,
        ResetDevice = 0x02
    }

    /// <summary>
    /// Broadcast form: function and reason with no result.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.SHUTDWNBRDCST)]
    public class XcmpShutDownBroadcast : XcmpMessage
    {
        public XcmpShutDownBroadcast()
        {
            XcmpOpcode = (ushort) Xcmp.XcmpOpcode.SHUTDWNBRDCST;
        }

        [StructField(Order = 2)]
        public ShutDownFunction Function { get; set; }
        [StructField(Order = 3)]
        public ShutdownReason Reason { get; set; }

        public override ushort Length
        {
            // 2 opcode bytes + Function + Reason.
            get { return 4; }
        }
    }

    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.SHUTDWNREP)]
    public class XcmpShutDownReply : XcmpMessage
    {
        public XcmpShutDownReply()
        {
            XcmpOpcode = (ushort) Xcmp.XcmpOpcode.SHUTDWNREP;
        }

        [StructField(Order = 2)]
        public ResultCodes Result { get; set; }
        [StructField(Order = 3)]
        public ShutDownFunction Function { get; set; }
        [StructField(Order = 4)]
        public ShutdownReason Reason { get; set; }

        public override ushort Length
        {
            // 2 opcode bytes + Result + Function + Reason.
            get { return 5; }
        }
    }

    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.SHUTDWNREQ)]
    public class XcmpShutDownRequest : XcmpMessage
    {
        public XcmpShutDownRequest()
        {
            XcmpOpcode = (ushort) Xcmp.XcmpOpcode.SHUTDWNREQ;
        }

        [StructField(Order = 2)]
        public ShutDownFunction Function { get; set; }
        [StructField(Order = 3)]
        public ShutdownReason Reason { get; set; }

        public override ushort Length
        {
            // Same layout as the broadcast: 2 opcode bytes + Function + Reason.
            get { return 4; }
        }
    }

}
