/*
 * Network message with code 861 whose body is just a player id. WriteImpl writes it and ReadImpl
 * reads it back from the same position. Equals returns false for null or other classes.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClaimSpecialActivity1 : AbstractNetMessage
    {
        public CgClaimSpecialActivity1()
        {
        }
        
        public CgClaimSpecialActivity1(long PlayerId)
        {
            
            this.PlayerId = PlayerId;
        }

        
        public long PlayerId { get; set; } 

        public override short Type
        {
            get
            {
                return 861;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAIM_SPECIAL_ACTIVITY1";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so every call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // PlayerId is the entire body. ReadImpl reads exactly this one value.
            MessageUtil.WriteInt64(buffer, PlayerId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgClaimSpecialActivity1 o = obj as CgClaimSpecialActivity1;
            // A null argument or an object of another class gives false.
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
            // PlayerId 9 gives "CgClaimSpecialActivity1 [PlayerId = 9]".
            sb.Append("CgClaimSpecialActivity1 [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
