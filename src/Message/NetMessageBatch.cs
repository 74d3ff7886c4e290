using System;
using System.Collections.Generic;
using Rudp;

namespace Message
{
    /// <summary>
    /// The body of every request and reply on the game server's address, big-endian:
    /// [int32 session id] then, for each message, [int16 Type][int32 length][the bytes its Write
    /// makes]. The client sends the SessionId that login stored (0 before login); the server
    /// answers with the same format. Both sides use this class.
    /// </summary>
    public static class NetMessageBatch
    {
        private const int FirstBodySize = 1024;
        private const int MaxBodySize = 64 * 1024 * 1024;

        public static byte[] Write(int sessionId, IList<AbstractNetMessage> messages)
        {
            List<byte[]> bodies = new List<byte[]>(messages.Count);
            int size = 4;
            foreach (AbstractNetMessage message in messages)
            {
                byte[] body = WriteBody(message);
                bodies.Add(body);
                size += 2 + 4 + body.Length;
            }

            ByteRudpBuffer buffer = new ByteRudpBuffer(false, size);
            buffer.WriteInt32(sessionId);
            for (int i = 0; i < messages.Count; i++)
            {
                buffer.WriteInt16(messages[i].Type);
                buffer.WriteInt32(bodies[i].Length);
                buffer.WriteBytes(bodies[i], 0, bodies[i].Length);
            }
            return buffer.getDataBytes();
        }

        /// <summary>
        /// A type that MessageFactory does not know throws its ArgumentException, as does a body
        /// cut short.
        /// </summary>
        public static List<AbstractNetMessage> Read(byte[] data, out int sessionId)
        {
            ByteRudpBuffer buffer = new ByteRudpBuffer(false, data);
            sessionId = buffer.ReadInt32();
            List<AbstractNetMessage> messages = new List<AbstractNetMessage>();
            while (buffer.ReadableBytes > 0)
            {
                short type = buffer.ReadInt16();
                int length = buffer.ReadInt32();
                AbstractNetMessage message = MessageFactory.NewMessage(type);
                if (length < 0 || length > buffer.ReadableBytes)
                {
                    throw new ArgumentException("message[" + type + "] is cut short");
                }
                message.Read(buffer.Slice(buffer.ReaderIndex, length));
                buffer.ReaderIndex += length;
                messages.Add(message);
            }
            return messages;
        }

        /// <summary>
        /// ByteRudpBuffer does not grow, so a message that does not fit is written again into a
        /// buffer twice as big.
        /// </summary>
        private static byte[] WriteBody(AbstractNetMessage message)
        {
            for (int size = FirstBodySize; ; size *= 2)
            {
                ByteRudpBuffer buffer = new ByteRudpBuffer(false, size);
                try
                {
                    message.Write(buffer);
                    return buffer.getDataBytes();
                }
                catch (Exception e)
                {
                    if (!(e is IndexOutOfRangeException || e is ArgumentException) || size >= MaxBodySize)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
