// Stand-in for the maker's XNL library, which is not part of the first commit: the frame that
// carries one XCMP payload (or a link control message) between the PC and the radio.
using System;
using System.IO;

namespace Garlevik.Xnl.Messages
{
    /// <summary>
    /// Kinds of frame on the link.
    /// </summary>
    public enum XnlOpcode : ushort
    {
        ConnectRequest = 1,
        /// <summary>
        /// Source is the device's address, Destination the address it gives the PC.
        /// </summary>
        ConnectReply = 2,
        /// <summary>
        /// Payload: 3 bytes per device, its address (2 bytes) and its device type.
        /// </summary>
        SysmapBroadcast = 3,
        Data = 4,
        /// <summary>
        /// Carries the TransactionId of the data message it acknowledges.
        /// </summary>
        DataAck = 5
    }

    /// <summary>
    /// One frame: a 2-byte length of what follows, then opcode, destination, source and
    /// transaction ID (2 bytes each, big-endian) and the payload.
    /// </summary>
    public class XnlMessage
    {
        public XnlOpcode Opcode { get; set; }
        public ushort Destination { get; set; }
        public ushort Source { get; set; }
        public ushort TransactionId { get; set; }
        public byte[] Payload { get; set; }

        public XnlMessage(XnlOpcode opcode, ushort destination, byte[] payload)
        {
            Opcode = opcode;
            Destination = destination;
            Payload = payload;
        }

        public byte[] ToBytes()
        {
            byte[] data = new byte[10 + Payload.Length];
            Put(data, 0, (ushort)(8 + Payload.Length));
            Put(data, 2, (ushort)Opcode);
            Put(data, 4, Destination);
            Put(data, 6, Source);
            Put(data, 8, TransactionId);
            Array.Copy(Payload, 0, data, 10, Payload.Length);
            return data;
        }

        /// <summary>
        /// Reads one frame; null when the stream ends.
        /// </summary>
        public static XnlMessage Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 2);
            byte[] body = (head == null) ? null : ReadExactly(stream, Get(head, 0));
            if (body == null || body.Length < 8)
            {
                return null;
            }
            byte[] payload = new byte[body.Length - 8];
            Array.Copy(body, 8, payload, 0, payload.Length);
            return new XnlMessage((XnlOpcode)Get(body, 0), Get(body, 2), payload)
            {
                Source = Get(body, 4),
                TransactionId = Get(body, 6)
            };
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(data, read, count - read)) <= 0)
                {
                    return null;
                }
            }
            return data;
        }

        private static void Put(byte[] data, int index, ushort value)
        {
            data[index] = (byte)(value >> 8);
            data[index + 1] = (byte)value;
        }

        private static ushort Get(byte[] data, int index)
        {
            return (ushort)((data[index] << 8) | data[index + 1]);
        }
    }
}
