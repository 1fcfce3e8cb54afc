using Pritatro;
using Xunit;

namespace Tests.PritatroUtil
{
    public class ByteOrderTests
    {
        class Fields
        {
            [StructField(Order = 1)]
            public ushort Opcode { get; set; }
            [StructField(Order = 2)]
            public short Signed { get; set; }
        }

        [Fact]
        public void LittleWritesNetworkOrderAndSignedShortsAreWritten()
        {
            var data = new byte[4];
            // ByteOrder.Little still writes high byte first: 0x040E becomes 04 0E and -2 becomes
            // FF FE. The return value is the end offset, 2 fields × 2 bytes = 4.
            int end = Util.Write(new Fields { Opcode = 0x040E, Signed = -2 }, data, 0, ByteOrder.Little, true);
            Assert.Equal(4, end);
            Assert.Equal(new byte[] { 0x04, 0x0E, 0xFF, 0xFE }, data);

            var back = new Fields();
            // Reading back must restore the sign of the short.
            Util.Read(back, data, 0, ByteOrder.Little, true);
            Assert.Equal((short)-2, back.Signed);
        }
    }
}
