/*
 * Network message with code 604 holding a player id and an int QuestId. WriteImpl writes PlayerId
 * with WriteInt64 and then QuestId with WriteInt32. ReadImpl reads them in the same order with the
 * same widths, so the two methods must change together.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClaimQuest : AbstractNetMessage
    {
        public CgClaimQuest()
        {
        }
        
        public CgClaimQuest(long PlayerId,int QuestId)
        {
            
            this.PlayerId = PlayerId;
            this.QuestId = QuestId;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// Carried as an int through WriteInt32 and ReadInt32.
        /// </summary>
        public int QuestId { get; set; } 

        public override short Type
        {
            get
            {
                return 604;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAIM_QUEST";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist for this message, so any call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, QuestId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Read second, after PlayerId, mirroring WriteImpl.
            QuestId = MessageUtil.ReadInt32(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgClaimQuest o = obj as CgClaimQuest;
            // A null argument or a different class gives false.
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
            // PlayerId 6 and QuestId 12 render as "CgClaimQuest [PlayerId = 6, QuestId = 12]".
            sb.Append("CgClaimQuest [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("QuestId = ");
            sb.Append(QuestId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
