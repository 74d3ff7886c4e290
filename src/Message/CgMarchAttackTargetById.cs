/*
 * Wraps a single 64-bit AttackerUid as message code 211. WriteImpl writes it with
 * MessageUtil.WriteInt64 and ReadImpl reads it back with the matching ReadInt64, so the payload is
 * that one value.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMarchAttackTargetById : AbstractNetMessage
    {       
        public CgMarchAttackTargetById()
        {           
        }
        /// <summary>
        /// Sets AttackerUid; the parameterless constructor instead leaves it at 0 until ReadImpl
        /// fills it.
        /// </summary>
        public CgMarchAttackTargetById(long AttackerUid)
        {    
            this.AttackerUid = AttackerUid;
        }
        
        //Getter&Setters
        public long AttackerUid { get; set; }
        
        public override short Type
        {
            get
            {
                return 211;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MARCH_ATTACK_TARGET_BY_ID";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Every type number leads to an ArgumentException, since this message has no nested
			// macro types.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, AttackerUid);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			AttackerUid = MessageUtil.ReadInt64(buffer);
        }

        public override bool Equals(System.Object obj)
        {
            // The as cast gives null for a null argument or for another class, and that returns
            // false before any builder is made.
            CgMarchAttackTargetById other = obj as CgMarchAttackTargetById;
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
            
            // Example output: "CgMarchAttackTargetById [AttackerUid = 77]".
            str.Append("CgMarchAttackTargetById [");

            str.Append("AttackerUid = ");

            str.Append(AttackerUid);

            str.Append("]");

			return str.ToString();
        }
    }
}
