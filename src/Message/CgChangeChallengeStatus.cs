/*
 * Network message with code 232 carrying only a player id. WriteImpl and ReadImpl handle that
 * single field, and Equals compares it before consulting EqualsBuilder.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgChangeChallengeStatus : AbstractNetMessage
    {
        public CgChangeChallengeStatus()
        {
        }
        
        public CgChangeChallengeStatus(long PlayerId)
        {
            
            this.PlayerId = PlayerId;
        }

        
        public long PlayerId { get; set; } 

        public override short Type
        {
            get
            {
                return 232;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CHANGE_CHALLENGE_STATUS";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist here, so any call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // PlayerId is the entire body. ReadImpl reads exactly this one value back.
            MessageUtil.WriteInt64(buffer, PlayerId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgChangeChallengeStatus o = obj as CgChangeChallengeStatus;
            if (o == null)
            {
                // A null argument or an object of another class gives false.
                return false;
            }
            // PlayerId is tested first, so the EqualsBuilder is created only when the ids match.
            // Ids 4 and 9 return false without building it.
            bool eq = PlayerId == o.PlayerId && new EqualsBuilder().IsEquals;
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
            // PlayerId 4 gives "CgChangeChallengeStatus [PlayerId = 4]".
            sb.Append("CgChangeChallengeStatus [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
