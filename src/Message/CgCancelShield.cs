/*
 * Defines a network message with code 159 and name CG_CANCEL_SHIELD whose only content is a player
 * id. WriteImpl puts PlayerId into a RudpBuffer, and ReadImpl reads it back from the same
 * position, so the two methods must stay in step.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCancelShield : AbstractNetMessage
    {
        public CgCancelShield()
        {
        }
        
        public CgCancelShield(long PlayerId)
        {
            
            this.PlayerId = PlayerId;
        }

        
        public long PlayerId { get; set; } 

        public override short Type
        {
            get
            {
                // This fixed code is returned for every instance, whatever PlayerId holds.
                return 159;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CANCEL_SHIELD";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so any type code passed here throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // PlayerId is the whole body. ReadImpl must read exactly this one value to consume
            // what was written here.
            MessageUtil.WriteInt64(buffer, PlayerId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgCancelShield o = obj as CgCancelShield;
            // A null argument, or an object of another class, fails the as-cast and compares
            // unequal.
            if (o == null)
            {
                return false;
            }
            bool eq = new EqualsBuilder().IsEquals;
            return eq;
        }
        public override int GetHashCode()
        {
            return new HashCodeBuilder().
                HashCode;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Output has the form "CgCancelShield [PlayerId = 7]" for PlayerId 7.
            sb.Append("CgCancelShield [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
