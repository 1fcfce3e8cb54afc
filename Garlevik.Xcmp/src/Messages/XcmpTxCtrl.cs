using System;
using Pritatro;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Transmit (key) control request.
    /// </summary>
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.KEYREQ)]
    public class XcmpTxCtrlRequest : XcmpMessage
    {
        TXControlFunction _function=0;
        byte _mode=0;
        [StructField(Order = 2)]
        public TXControlFunction Function
        {
            get { return _function; }
            set { _function = value; }
        }
        [StructField(Order = 3)]
        public byte Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        public override UInt16 Length
        {
            get
            {
                // 2 opcode bytes + Function + Mode.
                return 4;
            }
        }

        public XcmpTxCtrlRequest()
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.KEYREQ;
        }
        public XcmpTxCtrlRequest(TXControlFunction function, byte mode)
        {
            XcmpOpcode = (UInt16)Xcmp.XcmpOpcode.KEYREQ;
            _function = function;
            _mode = mode;
        }
    }

    /// <summary>
    /// Start and Stop are the only defined codes. 0 is unused.
    /// </summary>
    public enum TXControlFunction : byte
    {
        Start = 1,
        Stop = 2,
        /// <summary>
        /// Key-up and de-key, under the names the survey's key-up sequence uses.
        /// </summary>
        TxPortD = Start,
        TxPTT = Stop
    }
}
