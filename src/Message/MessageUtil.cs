using System.Text;
using Rudp;

namespace Message
{
    /// <summary>
    /// Writes and reads the fields of messages and macros, in the buffer's byte order. A bool and
    /// a byte take one byte; a string goes as an int32 byte count and its UTF-8 bytes, -1 for null;
    /// a macro goes as its int16 MacroType and its own fields, -1 for null, as AbstractMacro
    /// writes its locals.
    /// </summary>
    public static class MessageUtil
    {
        public static void WriteByte(RudpBuffer buffer, byte value)
        {
            buffer.WriteByte(value);
        }

        public static byte ReadByte(RudpBuffer buffer)
        {
            return buffer.ReadByte();
        }

        public static void WriteBool(RudpBuffer buffer, bool value)
        {
            buffer.WriteByte(value ? (byte)1 : (byte)0);
        }

        public static bool ReadBool(RudpBuffer buffer)
        {
            return buffer.ReadByte() != 0;
        }

        public static void WriteInt16(RudpBuffer buffer, short value)
        {
            buffer.WriteInt16(value);
        }

        public static short ReadInt16(RudpBuffer buffer)
        {
            return buffer.ReadInt16();
        }

        public static void WriteInt32(RudpBuffer buffer, int value)
        {
            buffer.WriteInt32(value);
        }

        public static int ReadInt32(RudpBuffer buffer)
        {
            return buffer.ReadInt32();
        }

        public static void WriteInt64(RudpBuffer buffer, long value)
        {
            buffer.WriteInt64(value);
        }

        public static long ReadInt64(RudpBuffer buffer)
        {
            return buffer.ReadInt64();
        }

        public static void WriteFloat(RudpBuffer buffer, float value)
        {
            buffer.WriteFloat(value);
        }

        public static float ReadFloat(RudpBuffer buffer)
        {
            return buffer.ReadFloat();
        }

        public static void WriteString(RudpBuffer buffer, string value)
        {
            if (value == null)
            {
                buffer.WriteInt32(-1);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            buffer.WriteInt32(bytes.Length);
            buffer.WriteBytes(bytes, 0, bytes.Length);
        }

        public static string ReadString(RudpBuffer buffer)
        {
            int length = buffer.ReadInt32();
            if (length < 0)
            {
                return null;
            }
            byte[] bytes = new byte[length];
            buffer.ReadBytes(bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }

        public static void WriteMacro(RudpBuffer buffer, AbstractMacro macro)
        {
            if (macro == null)
            {
                buffer.WriteInt16(-1);
                return;
            }
            buffer.WriteInt16(macro.MacroType);
            macro.WriteImpl(buffer);
        }

        /// <summary>
        /// A type MacroFactory does not know throws ArgumentException there.
        /// </summary>
        public static AbstractMacro ReadMacro(RudpBuffer buffer)
        {
            short type = buffer.ReadInt16();
            if (type < 0)
            {
                return null;
            }
            AbstractMacro macro = MacroFactory.NewMacro(type);
            macro.ReadImpl(buffer);
            return macro;
        }
    }
}
