/*
 * Network message with code 223 carrying only a player id. WriteImpl writes it and ReadImpl reads
 * it back, and Equals gives false for null or other classes.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClearClanTroop : AbstractNetMessage
    {
        public CgClearClanTroop()
        {
        }
        
        public CgClearClanTroop(long PlayerId)
        {
            
            this.PlayerId = PlayerId;
        }

        
        public long PlayerId { get; set; } 

        public override short Type
        {
            get
            {
                return 223;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLEAR_CLAN_TROOP";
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
            CgClearClanTroop o = obj as CgClearClanTroop;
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
            // PlayerId 5 gives "CgClearClanTroop [PlayerId = 5]".
            sb.Append("CgClearClanTroop [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
