using System;
using System.Text;
using Pritatro;
namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Reply to a radio status request. The meaning of Value depends on Condition, so only the
    /// accessor matching the requested condition reads it correctly.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode=Xcmp.XcmpOpcode.RSTATUSR)]
    public class XcmpRadioStatusReply : XcmpMessage
    {
        byte   _result=0;
        StatusCondition _condition=0;

        [StructField(Order=2)]
        public byte Result

        {
            get { return _result; }
            set { _result = value; }
        }
        [StructField(Order=3)]
        public StatusCondition Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
        [StructField(Order=4)]
        public Byte[] Value { get; set; }
        /// <summary>
        /// Value[0] is the whole part and Value[1] is a 1/256 fraction, and the result is negated.
        /// For example, bytes 80 and 128 give -(80 + 0.5) = -80.5. Value must hold at least 2
        /// bytes.
        /// </summary>
        public double Rssi
        {
            get { return -(Value[0] + (Value[1] * (1.0 / 256.0))); }
        }
        /// <summary>
        /// A reversed copy of the bytes is converted, so Value must hold at least 4 bytes or ToInt32
        /// throws.
        /// </summary>
        public int RadioID 
        {
            get { return BitConverter.ToInt32(((byte[])Value.Clone()).ReverseBytes(), 0); }
		}
		public string SerialNumber
		{
			get { return Encoding.UTF8.GetString(Value); }
		}
        /// <summary>
        /// 4 = 2 opcode bytes + Result + Condition. Value must be set before this is read.
        /// </summary>
        public override UInt16 Length
        {
            get
            {
                return (UInt16) (4  +Value.Length);
            }
        }

        /// <summary>
        /// The opcode is not taken from data. Value is sized first so that the reader knows how
        /// many trailing bytes belong to it, for example 4 of 8 bytes.
        /// </summary>
        public override void Read(byte[] data)
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.RSTATUSR;
            // A buffer shorter than 4 bytes gives a negative size and throws.
            Value = new byte[data.Length - 4];
            Pritatro.Util.Read(this, data, 2, Pritatro.ByteOrder.Little, false);
        }

        public XcmpRadioStatusReply()
        {
           
        }
        public override string ToString()
        {
            // Serial and model numbers are text. Every other condition but ReadRssi is formatted as
            // a radio ID, which needs a Value of 4 or more bytes.
            if (Condition==StatusCondition.ReadRssi)
            {
                return String.Format("[XcmpRadioStatusReply: Opcode = {0}, Result={1}, Condition={2}, RSSI={3}, Length={4}]", XcmpOpcode, Result, Condition, Rssi, Length);
            }
            else if (Condition == StatusCondition.ReadSerialNumber || Condition == StatusCondition.ReadModelNumber)
            {
                return String.Format("[XcmpRadioStatusReply: Opcode = {0}, Result={1}, Condition={2}, Value={3}, Length={4}]", XcmpOpcode, Result, Condition, SerialNumber, Length);
            }
            else
            {
                return String.Format("[XcmpRadioStatusReply: Opcode = {0}, Result={1}, Condition={2}, Radio ID={3}, Length={4}]", XcmpOpcode, Result, Condition, RadioID, Length);
            }
        }
    }

    
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.RSTATUS)]
    public class XcmpRadioStatusRequest : XcmpMessage
    {
        StatusCondition _condition=0;
        [StructField(Order = 2)]
        public StatusCondition Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
        public override UInt16 Length
        {
            get
            {
                // 2 opcode bytes + the 1-byte Condition.
                return 3;
            }
        }

        public XcmpRadioStatusRequest()
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.RSTATUS;
        }

        public XcmpRadioStatusRequest(StatusCondition condition)
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.RSTATUS;
            _condition = condition;
        }
    }

    public enum StatusCondition : byte
    {
        ReadRssi = 2,
        ReadModelNumber = 7,
        ReadSerialNumber = 8,
        ReadElectronicSerialNumber = 9,
        ReadCurrentSignalingMode = 13,
        ReadRadioID = 14
    }
}
