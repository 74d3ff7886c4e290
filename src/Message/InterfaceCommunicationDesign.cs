/*
 * Objects called macros write themselves into an RudpBuffer and read themselves back from it. A
 * macro written through WriteLocal is stored as a short type tag followed by its own payload.
 * ReadLocal reads the tag, gets an empty instance from the subclass factory NewLocal, and lets
 * that instance fill itself. Network messages forward Write and Read to the same WriteImpl and
 * ReadImpl, but they have no macro tag of their own.
 */
using System;
using Rudp;
using Message;

namespace Message
{
    public abstract class AbstractMacro
    {
        public abstract short MacroType { get; }

        public abstract void WriteImpl(RudpBuffer buffer);
        public abstract void ReadImpl(RudpBuffer buffer);
        protected abstract AbstractMacro NewLocal(short type);

        protected AbstractMacro()
        {
        }

        protected void WriteLocal(RudpBuffer buffer, AbstractMacro local)
        {
            if (local == null)
            {
                // A negative tag stands for null, and ReadLocal returns null for any tag below
                // zero, so real macro types must use non-negative tags.
                buffer.WriteInt16(-1);
                return;
            }
            short type = local.MacroType;
            buffer.WriteInt16(type);
            local.WriteImpl(buffer);
        }

        protected AbstractMacro ReadLocal(RudpBuffer buffer)
        {
            short type = buffer.ReadInt16();
            if (type < 0)
            {
                return null;
            }
            // NewLocal maps the tag back to a fresh instance, and ReadImpl must then consume
            // exactly the bytes that WriteImpl produced.
            AbstractMacro local = NewLocal(type);
            local.ReadImpl(buffer);
            return local;
        }
    }

    public abstract class AbstractNetMessage : AbstractMacro, IInGameMessage, IMessage
    {
        public abstract short Type { get; }
        public abstract string TypeName { get; }

        public void Write(RudpBuffer buffer)
        {
            WriteImpl(buffer);
        }

        public void Read(RudpBuffer buffer)
        {
            ReadImpl(buffer);
        }

        protected AbstractNetMessage()
        {
        }

        public override short MacroType
        {
            // Messages carry no macro tag, so passing one to WriteLocal would throw at this
            // getter.
            get { throw new InvalidOperationException(); }
        }
    }
}
