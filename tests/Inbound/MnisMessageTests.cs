using Garlevik.Mnis.Model;
using Garlevik.Mnis.Util;
using Xunit;

namespace Tests.Inbound
{
    public class MnisMessageTests
    {
        private static byte[] Frame(params byte[] bytes)
        {
            // The socket hands the parser each frame in its own array.
            return bytes;
        }

        [Fact]
        public void RequestFramesCarryLengthOpcodeSequenceAndPort()
        {
            var msg = new MnisMessage { _opCode = Constants.OpCode.MNIS_CI_VERSION_QUERY_REQ };
            // Two big-endian length bytes count what follows (9 = 11 - 2), then the opcode 0x80
            // and a four-byte sequence.
            Assert.Equal(new byte[] { 0, 9, 0x80, 0, 0, 0, 0, 0, 1, 0, 1 }, msg.CreateMessageByte(0));
            msg._opCode = Constants.OpCode.MNIS_CI_KEEP_ALIVE_REQ;
            // A keep-alive is the opcode alone, with no sequence.
            Assert.Equal(new byte[] { 0, 1, 0x82 }, msg.CreateMessageByte(0));
            msg._opCode = Constants.OpCode.MNIS_CI_RSSI_REG_REQ;
            // Port 4001 is written big-endian as 0x0F 0xA1 after the sequence, giving length 7.
            Assert.Equal(new byte[] { 0, 7, 0x84, 0, 0, 0, 0, 0x0F, 0xA1 }, msg.CreateMessageByte(4001));
            msg._opCode = Constants.OpCode.MNIS_CI_RSSI_DEREG_REQ;
            Assert.Equal(new byte[] { 0, 7, 0x86, 0, 0, 0, 0, 0x0F, 0xA1 }, msg.CreateMessageByte(4001));
        }

        [Fact]
        public void RepliesAreAnsweredOnlyForTheAwaitedKindAndSequence()
        {
            var msg = new MnisMessage();
            msg._respState = Constants.ResponseState.WAITING_FOR_RSSI_REG_RESPONSE;
            // The reply opcode is the request's plus one (0x84 to 0x85). Its last byte is the
            // status read into _regDeregStatus.
            msg.ParseReceivedMessage(Frame(0, 6, 0x85, 0, 0, 0, 0, 1));
            Assert.Equal(Constants.ResponseState.ANSWERED, msg._respState);
            Assert.Equal(1, msg._regDeregStatus);

            // The sequence advanced to 1, so a second reply with sequence 0 is wrong.
            msg._opCode = Constants.OpCode.MNIS_CI_RSSI_DEREG_REQ;
            Assert.Equal(new byte[] { 0, 7, 0x86, 0, 0, 0, 1, 0x0F, 0xA1 }, msg.CreateMessageByte(4001));
            msg._respState = Constants.ResponseState.WAITING_FOR_RSSI_DEREG_RESPONSE;
            msg.ParseReceivedMessage(Frame(0, 6, 0x87, 0, 0, 0, 0, 0));
            Assert.Equal(Constants.ResponseState.WRONG_ANSWER, msg._respState);

            msg._respState = Constants.ResponseState.WAITING_FOR_QUERY_RESPONSE;
            // Sequence 1 matches the last request built, so this reply is answered. 0x01 0x1B is
            // revision 283.
            msg.ParseReceivedMessage(Frame(0, 13, 0x81, 0, 0, 0, 1, 0, 1, 0, 1, 2, 31, 0x01, 0x1B));
            Assert.Equal(Constants.ResponseState.ANSWERED, msg._respState);
            Assert.Equal(new object[] { (byte)2, (byte)31, (ushort)283 },
                new object[] { msg._swMajorVersion, msg._swMinorVersion, msg._swRevisionVersion });

            // A keep-alive reply that was not awaited, and an unknown opcode, are wrong answers.
            msg.ParseReceivedMessage(Frame(0, 1, 0x83));
            Assert.Equal(Constants.ResponseState.WRONG_ANSWER, msg._respState);
            msg._respState = Constants.ResponseState.WAITING_FOR_KEEP_ALIVE_RESPONSE;
            msg.ParseReceivedMessage(Frame(0, 1, 0x83));
            Assert.Equal(Constants.ResponseState.ANSWERED, msg._respState);
            msg.ParseReceivedMessage(Frame(0, 1, 0x99));
            Assert.Equal(Constants.ResponseState.WRONG_ANSWER, msg._respState);
        }
    }
}
