/*
 * Network message with code 654 holding two long fields, PlayerId and InstId. WriteImpl writes
 * them with WriteInt64 in that order, and ReadImpl reads them back the same way. Both fields have
 * the same type, so swapping them in one method would still decode without error but would assign
 * each value to the other property.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClaimActivityQuest : AbstractNetMessage
    {
        public CgClaimActivityQuest()
        {
        }
        
        public CgClaimActivityQuest(long PlayerId,long InstId)
        {
            
            this.PlayerId = PlayerId;
            this.InstId = InstId;
        }

        
        public long PlayerId { get; set; } 
        public long InstId { get; set; } 

        public override short Type
        {
            get
            {
                return 654;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAIM_ACTIVITY_QUEST";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist here, so any type code throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            // InstId is written second. ReadImpl assigns the second value it reads to InstId.
            MessageUtil.WriteInt64(buffer, InstId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Read second, mirroring WriteImpl.
            InstId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgClaimActivityQuest o = obj as CgClaimActivityQuest;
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
            // PlayerId 2 and InstId 8 render as "CgClaimActivityQuest [PlayerId = 2, InstId = 8]".
            sb.Append("CgClaimActivityQuest [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("InstId = ");
            sb.Append(InstId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
