/*
 * Holds an AttackerUid and a PlayerName for message code 212. WriteImpl writes the 64-bit id first
 * and the name string second, and ReadImpl reads them in that same order.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMarchAttackTargetByName : AbstractNetMessage
    {       
        public CgMarchAttackTargetByName()
        {           
        }
        public CgMarchAttackTargetByName(long AttackerUid, string PlayerName)
        {    
            this.AttackerUid = AttackerUid;           
            this.PlayerName = PlayerName;
        }
        
        //Getter&Setters
        public long AttackerUid { get; set; }
        
        /// <summary>
        /// This is set by ReadImpl or the constructor and may be null, since neither place checks
        /// it.
        /// </summary>
        public string PlayerName { get; set; }
        
        public override short Type
        {
            get
            {
                return 212;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MARCH_ATTACK_TARGET_BY_NAME";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Raises an ArgumentException for any type number, as no nested macro types exist for
			// this message.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, AttackerUid);
                        
            MessageUtil.WriteString(buffer, PlayerName);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			// The id must be read before the name because WriteImpl placed it first; reversing one
			// side but not the other would misread the buffer.
			AttackerUid = MessageUtil.ReadInt64(buffer);
			         
			PlayerName = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgMarchAttackTargetByName other = obj as CgMarchAttackTargetByName;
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
            
            // Gives text such as "CgMarchAttackTargetByName [AttackerUid = 4, PlayerName = abc]";
            // a null name adds nothing after "= ".
            str.Append("CgMarchAttackTargetByName [");

            str.Append("AttackerUid = ");

            str.Append(AttackerUid);

            str.Append(", ");

            str.Append("PlayerName = ");

            str.Append(PlayerName);

            str.Append("]");

			return str.ToString();
        }
    }
}
