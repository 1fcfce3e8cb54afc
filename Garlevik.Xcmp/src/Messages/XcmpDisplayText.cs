using Pritatro;

namespace Garlevik.Xcmp.Messages
{
    [XcmpOpcodeAttribute(Opcode = Xcmp.XcmpOpcode.DISPTXTRQ)]
	public class XcmpDisplayTextRequest : XcmpMessage
	{
        public XcmpDisplayTextRequest()
		{
            XcmpOpcode = (ushort)Xcmp.XcmpOpcode.DISPTXTRQ;
            // Function still holds its default of Update here, so this branch always runs and
            // DataField starts empty.
            if (Function != DispTxtFunction.Close)
            {
                DataField = new byte[0];
            }
		}
		[StructField(Order = 2)]
		public DispTxtFunction Function { get; set; }
		[StructField(Order = 3)]
		public DispTxtToken Token { get; set; }
		[StructField(Order = 4)]
		public byte[] DataField { get; set; }
		
		public override ushort Length
		{
		    // 2 opcode bytes + Function + Token, then DataField; a null DataField counts as zero bytes.
		    get { return (ushort) (4 + ((DataField == null) ? 0 : DataField.Length)); }
		}
		
		public override void Read(byte[] data)
		{
		    // DataField is handled separately at the index where the fixed fields end, and is
		    // skipped when null.
		    var index = Pritatro.Util.Read(this, data, 0, Pritatro.ByteOrder.Little, true);
		    if (DataField!=null)
		    {
		        Pritatro.Util.Read(DataField, data, index, Pritatro.ByteOrder.Little, true);
		    }
		}
        public override void Write(byte[] data, int startIndex)
        {
            // The fixed fields are written first. DataField follows at the returned offset.
            startIndex = Pritatro.Util.Write(this, data, startIndex, Pritatro.ByteOrder.Little, true);
            if (DataField!=null)
            {
                startIndex = Pritatro.Util.Write(DataField, data, startIndex, Pritatro.ByteOrder.Little, true);
            }
        }
	}

    public enum DispTxtFunction : byte
    {
        Update = 0,
        Query = 1,
        Close = 2
    }

    public enum DispTxtToken : byte
    {
        Region0 = 0,
        Region1 = 1,
        Region2 = 2,
        Region3 = 3,
        Region4 = 4,
        Region5 = 5,
        Region6 = 6,
        /// <summary>
        /// 255 is a separate token outside the 0–6 region range.
        /// </summary>
        RegionF = 255
    }

    public enum CharacterEncodingTypeDataField : byte
    {
        ISOLatin1 = 0,
        UCS2BE = 1
    }

    public enum ClassDataField : byte
    {
        HomeScreen = 1,
        GroupCall = 2,
        Menu = 3,
        MomentaryDisplays = 4
    }

    public enum DisplayRegionDataField : byte
    {
        Overlay_Text = 0,
        Primary_Text = 1,
        Secondary_Text = 2,
        Tertiary_Text = 3,
        Quarternary_Text = 4,
        Quinary_Text = 5,
        Senary_Text = 6
    }
}
