/*
 * Carries two player identifiers as message code 308. WriteImpl puts PlayerId and then
 * TargetPlayerId into a RudpBuffer as 64-bit integers, and ReadImpl takes them back out in that
 * same order. The parameterless constructor leaves both at 0 until ReadImpl or the setters fill
 * them.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgInviteJoinClan : AbstractNetMessage
    {       
        public CgInviteJoinClan()
        {           
        }
        public CgInviteJoinClan(long PlayerId, long TargetPlayerId)
        {    
            this.PlayerId = PlayerId;           
            this.TargetPlayerId = TargetPlayerId;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public long TargetPlayerId { get; set; }
        
        public override short Type
        {
            get
            {
                return 308;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_INVITE_JOIN_CLAN";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// No nested macro types belong to this message, so any request for one fails with an
			// ArgumentException that names the type number.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            // The order is part of the byte layout. With PlayerId 42 and TargetPlayerId 7 the
            // buffer gets 42 and then 7, so swapping these two writes without swapping ReadImpl
            // would exchange the values when they are read back.
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            MessageUtil.WriteInt64(buffer, TargetPlayerId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			TargetPlayerId = MessageUtil.ReadInt64(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            // A null argument or an object of another class fails the cast and returns false
            // before any builder is made.
            CgInviteJoinClan other = obj as CgInviteJoinClan;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            
            // Produces text such as "CgInviteJoinClan [PlayerId = 42, TargetPlayerId = 7]".
            str.Append("CgInviteJoinClan [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("TargetPlayerId = ");

            str.Append(TargetPlayerId);

            str.Append("]");

			return str.ToString();
        }
    }
}
