using System;
using Pritatro;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Version reply: a result code followed by a text value.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.VERINFOR)]
	public class XcmpVersionInfoReply : XcmpMessage
	{
		public XcmpVersionInfoReply()
		{
			XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.VERINFOR;
		    // Starts empty so that Length works before Read fills Value.
		    Value = "";
		}

		[StructField(Order = 2)]
		public ResultCodes Result { get; set; }
		[StructField(Order = 3)]
		public string Value{ get; set; }

		public override UInt16 Length
		{
			get
			{
			    // Counts characters, not encoded bytes, so it matches the byte count only for
			    // single-byte text.
			    return (ushort) (3 + ((Value != null) ? Value.Length : 0));
			}
		}

		public override void Read(byte[] data)
		{
			Pritatro.Util.Read(this, data, 0, Pritatro.ByteOrder.Little, true);
		}


	}

    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.VERINFO)]
    public class XcmpVersionInfoRequest : XcmpMessage
    {
        public XcmpVersionInfoRequest()
        {
            XcmpOpcode = (UInt16) Xcmp.XcmpOpcode.VERINFO;
        }

        [StructField(Order = 2)]
        public VerInfoDeviceType Type { get; set; }

        public override UInt16 Length
        {
            get
            {
                return 3;
            }
        }
    }

    public enum VerInfoDeviceType : byte
    {
        HostSoftware = 0,
        RFBand = 99,
        PowerLevel = 101,
        OptionBoardFirmwareVersion = 129,
        OptionBoardHardwareVersion = 128
    }
}
