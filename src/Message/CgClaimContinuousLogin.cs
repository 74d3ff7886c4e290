/*
 * Network message with code 852 whose body is only a player id, written by WriteImpl and read back
 * by ReadImpl. Equals gives false for null or for objects of other classes.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClaimContinuousLogin : AbstractNetMessage
    {
        public CgClaimContinuousLogin()
        {
        }
        
        public CgClaimContinuousLogin(long PlayerId)
        {
            
            this.PlayerId = PlayerId;
        }

        
        public long PlayerId { get; set; } 

        public override short Type
        {
            get
            {
                return 852;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAIM_CONTINUOUS_LOGIN";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so every call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // PlayerId is the whole body. ReadImpl reads exactly this one value.
            MessageUtil.WriteInt64(buffer, PlayerId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgClaimContinuousLogin o = obj as CgClaimContinuousLogin;
            // A failed as-cast, from null or another class, compares unequal.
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
            // PlayerId 3 gives "CgClaimContinuousLogin [PlayerId = 3]".
            sb.Append("CgClaimContinuousLogin [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
