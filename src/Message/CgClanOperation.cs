/*
 * Network message with code 301 holding a player id, an alliance id, an operation byte, chat text
 * and an operated id. WriteImpl writes them in that order using WriteInt64, WriteByte and
 * WriteString. ReadImpl must use the matching reads in the same order, or every later field is
 * taken from the wrong place. All five fields are written whatever value OpertionType holds.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClanOperation : AbstractNetMessage
    {
        public CgClanOperation()
        {
        }
        
        public CgClanOperation(long PlayerId,long AllianceId,byte OpertionType,String ChatText,long OperatedId)
        {
            
            this.PlayerId = PlayerId;
            this.AllianceId = AllianceId;
            this.OpertionType = OpertionType;
            this.ChatText = ChatText;
            this.OperatedId = OperatedId;
        }

        
        public long PlayerId { get; set; } 
        public long AllianceId { get; set; } 
        /// <summary>
        /// A byte from 0 to 255. Nothing in this class interprets its value.
        /// </summary>
        public byte OpertionType { get; set; } 
        /// <summary>
        /// Written and read on every message, whatever the operation byte says.
        /// </summary>
        public String ChatText { get; set; } 
        public long OperatedId { get; set; } 

        public override short Type
        {
            get
            {
                return 301;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAN_OPERATION";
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
            MessageUtil.WriteInt64(buffer, AllianceId);
            MessageUtil.WriteByte(buffer, OpertionType);
            // ChatText sits between the operation byte and OperatedId. OperatedId can therefore be
            // read only after the string has been consumed.
            MessageUtil.WriteString(buffer, ChatText);
            MessageUtil.WriteInt64(buffer, OperatedId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            AllianceId = MessageUtil.ReadInt64(buffer);
            OpertionType = MessageUtil.ReadByte(buffer);
            ChatText = MessageUtil.ReadString(buffer);
            // Read last, matching its final write position.
            OperatedId = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            // A null argument or a different class fails the as-cast and compares unequal.
            CgClanOperation o = obj as CgClanOperation;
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
            // Output lists the five fields in wire order, for example "CgClanOperation [PlayerId =
            // 1, AllianceId = 2, OpertionType = 3, ChatText = hi, OperatedId = 4]".
            sb.Append("CgClanOperation [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("AllianceId = ");
            sb.Append(AllianceId);
            sb.Append(", ");
            sb.Append("OpertionType = ");
            sb.Append(OpertionType);
            sb.Append(", ");
            sb.Append("ChatText = ");
            sb.Append(ChatText);
            sb.Append(", ");
            sb.Append("OperatedId = ");
            sb.Append(OperatedId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
