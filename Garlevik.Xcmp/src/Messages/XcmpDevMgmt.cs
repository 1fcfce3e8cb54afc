using Pritatro;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Device management reply: result, function, device type, device ID and state.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.DEVMGMTREP)]
    public class XcmpDevMgmtReply : XcmpMessage
    {
        public XcmpDevMgmtReply()
        {
            XcmpOpcode = (ushort) Xcmp.XcmpOpcode.DEVMGMTREP;
        }

        [StructField(Order = 2)]
        public ResultCodes Result { get; set; }
        [StructField(Order = 3)]
        public GobFunction Function { get; set; }
        [StructField(Order = 4)]
        public DeviceType DeviceType { get; set; }
        [StructField(Order = 5)]
        public byte DeviceID { get; set; }
        [StructField(Order = 6)]
        public DeviceState State { get; set; }

        public override ushort Length
        {
            // 2 opcode bytes + five 1-byte fields.
            get { return 7; }
        }

    }

    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.DEVMGMTREQ)]
    public class XcmpDevMgmtRequest : XcmpMessage
    {
        public XcmpDevMgmtRequest()
        {
            XcmpOpcode = (ushort) Xcmp.XcmpOpcode.DEVMGMTREQ;
        }

        [StructField(Order = 2)]
        public GobFunction Function { get; set; }
        [StructField(Order = 3)]
        public DeviceType DeviceType { get; set; }
        [StructField(Order = 4)]
        public byte DeviceID { get; set; }

        public override ushort Length
        {
            // 2 opcode bytes + function, device type and device ID.
            get { return 5; }
        }
    }

    /// <summary>
    /// The values are wire codes. 1 and 2 are absent, so do not renumber.
    /// </summary>
    public enum GobFunction : byte
    {
        Query = 0,
        Start = 3,
        Stop = 4,
        Reset = 5,
        GOBBootPinEnable = 6,
        GOBBootPinDisable = 7
    }

    /// <summary>
    /// Wire codes. 8 is not defined here.
    /// </summary>
    public enum DeviceType : byte
    {
        UnknownDevice = 0,
        RFTransceiver = 1,
        ControlHead = 2,
        SirenPA = 3,
        VRS = 4,
        TRC_Consolette = 5,
        VehicularAdapter = 6,
        OptionBoard = 7,
        ExternalMic = 9,
        IPPeripheral = 10,
        NonIPPeripheral = 11
    }

    public enum DeviceState : byte
    {
        Default = 0,
        NoDetect = 1,
        Enabled = 2,
        Disabled = 3,
        Program = 4,
        Reset = 5
    }

    public enum DeviceInitType : byte
    {
        DeviceInitStatus = 0,
        DeviceInitComplete = 1,
        DeviceInitStatusUpdate = 2
    }

    /// <summary>
    /// Two bytes wide on the wire, unlike the byte-sized enums around it.
    /// </summary>
    public enum DeviceStatus : ushort
    {
        PowerUpSuccess = 0,
        FatalError = 128
    }

    public enum SelfTestType : byte
    {
        AccelerometerSelfTest = 9,
        SerialFlashTest = 10
    }
}
