using System;
using Pritatro;
using Garlevik.Xnl.Messages;

namespace Garlevik.Xcmp.Messages
{
	/// <summary>
	/// Base for all XCMP messages. Field order comes from StructField Order, starting with the
	/// 2-byte opcode, and everything is big-endian (network order).
	/// </summary>
	public class XcmpMessage
	{
		UInt16 _xcmpOpcode;
		[StructField(Order=1)]
		public UInt16 XcmpOpcode {
			get { return _xcmpOpcode; }
			set { _xcmpOpcode = value; }
		}

	    public XnlMessage XnlMessage { get; set; }

        public virtual UInt16 Length
        {
            // Only the opcode. Subclasses add their own field sizes.
            get { return 2; }
        }

        public virtual void Read(byte[] data)
        {
            Pritatro.Util.Read(this, data, 0, Pritatro.ByteOrder.Little, true);
        }

        public virtual void Write(byte[] data, int startIndex)
        {
            Pritatro.Util.Write(this, data, startIndex, Pritatro.ByteOrder.Little, true);
        }
    }

    /// <summary>
    /// Remote address. Its size and buffer follow from the address type.
    /// </summary>
    public class XcmpDestinationAddress
    {
        private RemoteAddressType _remoteAddressType;
        private byte _addressSize;

        public XcmpDestinationAddress() : this(RemoteAddressType.LocalDevice)
        {
            
        }

        public XcmpDestinationAddress(RemoteAddressType type)
        {
            AddressType = type;
        }

        [StructField(Order = 1)]
        public RemoteAddressType AddressType
        {
            get { return _remoteAddressType; }
            // Setting the type resizes Address and drops any bytes already in it, so set the type
            // before filling the address. Types not listed keep the previous size.
            set
            {
                _remoteAddressType = value;
                switch (value)
                {
                    case RemoteAddressType.LocalDevice:
                        AddressSize = 0;
                        break;
                    case RemoteAddressType.MdcID:
                        AddressSize = 2;
                        break;
                    case RemoteAddressType.GarlevikID:
                        AddressSize = 3;
                        break;
                    case RemoteAddressType.IPAddress:
                    case RemoteAddressType.QuikCallII:
                        AddressSize = 4;
                        break;
                }
            }
        }
        [StructField(Order = 2)]
        private byte AddressSize {
            get { return _addressSize; }
            set
            {
                // Always allocates a new zeroed Address of the given length.
                _addressSize = value;
                Address = new byte[value];
            }
        }
        [StructField(Order = 3)]
        public byte[] Address { get; set; }
        [StructField(Order = 4)]
        public UInt16 Port { get; set; }

        public int GarlevikID
        {
            // The address fills the low end of a 4-byte value, so Address itself stays as it is.
            get
            {
                byte[] id = new byte[4];
                Array.Copy(Address, 0, id, 4 - Address.Length, Address.Length);
                return BitConverter.ToInt32(id.ReverseBytes(Pritatro.ByteOrder.Little), 0);
            }
            // Forces the GarlevikID type (3-byte Address), then copies 3 bytes taken from offset 1
            // of the reordered 4-byte value.
            set
            {
                this.AddressType = RemoteAddressType.GarlevikID;
                Array.Copy(BitConverter.GetBytes(value).ReverseBytes(Pritatro.ByteOrder.Little), 1, Address, 0, 3);
            }
        }

        internal UInt16 Length
        {
            // 4 = type byte + size byte + 2-byte Port, plus the address bytes. For example, a
            // GarlevikID address gives 7.
            get { return (ushort) (4+_addressSize); }
        }
    }

    public enum RemoteAddressType : byte
    {
        LocalDevice = 0,
        GarlevikID = 1,
        IPAddress = 2,
        MdcID = 5,
        QuikCallII = 11
    }

    /// <summary>
    /// Result codes returned in reply messages. 0 means success.
    /// </summary>
    public enum ResultCodes : byte
    {
        Success = 0,
        Failure = 1,
        IncorrectMode = 2,
        OpcodeNotSupported = 3,
        InvalidParameter = 4,
        ReplyTooBig = 5,
        SecurityLocked = 6,
        FunctionNotAvailable = 7
    }

}
