/*
 * Network message with code 115 holding a player id and an int property named
 * CurrentActiveHeroName. WriteImpl sends PlayerId and then CurrentActiveHeroName, and ReadImpl
 * takes them back in that order, so the two methods together define the wire layout. Equals
 * requires the EqualsBuilder result and both fields to match.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgChangeActiveHero : AbstractNetMessage
    {
        public CgChangeActiveHero()
        {
        }
        
        public CgChangeActiveHero(long PlayerId,int CurrentActiveHeroName)
        {
            
            this.PlayerId = PlayerId;
            this.CurrentActiveHeroName = CurrentActiveHeroName;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// Stored and sent as an int through WriteInt32 and ReadInt32.
        /// </summary>
        public int CurrentActiveHeroName { get; set; } 

        public override short Type
        {
            get
            {
                return 115;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CHANGE_ACTIVE_HERO";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so any type code passed here throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            // Must follow PlayerId, because ReadImpl reads the values in this order.
            MessageUtil.WriteInt32(buffer, CurrentActiveHeroName);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Read second, mirroring WriteImpl.
            CurrentActiveHeroName = MessageUtil.ReadInt32(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgChangeActiveHero o = obj as CgChangeActiveHero;
            if (o == null)
            {
                return false;
            }
            // The && chain stops at the first false term, so the fields are compared only after
            // IsEquals is true. Two messages with PlayerId 5 and hero value 2 match, while hero
            // values 2 and 3 do not.
            bool eq = new EqualsBuilder().IsEquals
                && PlayerId == o.PlayerId
                && CurrentActiveHeroName == o.CurrentActiveHeroName;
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
            // PlayerId 5 and hero value 2 render as "CgChangeActiveHero [PlayerId = 5,
            // CurrentActiveHeroName = 2]".
            sb.Append("CgChangeActiveHero [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("CurrentActiveHeroName = ");
            sb.Append(CurrentActiveHeroName);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
